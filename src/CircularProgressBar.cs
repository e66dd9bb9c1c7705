using UnityEngine;
using UnityEngine.UI;

public class CircularProgressBar : MonoBehaviour {


	public Image child;

	public Image parent;
	// Use this for initialization
	void Start () {
		child.color = Color.green;

	}
	
	// Update is called once per frame
	void Update () {
		child.fillAmount = parent.fillAmount;

	}
}
