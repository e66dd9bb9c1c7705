/*
 * Test helper whose shoot method launches the assigned rigidbody mostly along negative z.
 */
using UnityEngine;

public class TestSceneButtons : MonoBehaviour {
	public Rigidbody baall ;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void shoot(){
	
		// Assigning velocity directly replaces whatever motion the body had, giving about 35 units
		// per second toward negative z.
		baall.velocity = new Vector3(0.5f ,0,-35f);
	}
}
