using UnityEngine;

public class MySceneManager : MonoBehaviour {

    void Awake(){
        if (Application.loadedLevelName == "TeamSelectionScene"){
            if (ControllerScript.isTorunament){
                // Instantiate tournament menu
                Instantiate(Resources.Load("Menus/TournamentMenu"));
            }
            else{
                Instantiate(Resources.Load("Menus/TeamSelectMenu"));
            }
        }
    }

    // Use this for initialization
    void Start () {
        if (ControllerScript.isTorunament){

        }
      
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
