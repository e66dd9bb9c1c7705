/*
 * Shows the shield sprite whose name matches the saved visiting team, and uses Brazil when no team
 * is saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AskVisitShield : MonoBehaviour {

	public Sprite[] shields = new Sprite[10]; 
    
	// Use this for initialization
	void Start () {
		string team1 = PlayerPrefs.GetString ("Visit");
		
		if(team1 == string.Empty)
		{	
			team1 = "Brazil";
		}

		// When no sprite matches, the sprite stays as it was; when several match, the last one
		// wins.
		foreach(Sprite s in shields){

			if(s.name == team1){
				GetComponent<SpriteRenderer>().sprite = s;
			}
		}
	}

	void Update () {

	}
 
}
