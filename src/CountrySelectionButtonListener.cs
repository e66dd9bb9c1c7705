/*
 * Stores the clicked button's GameObject name as the opponent country, then calls the gameplay
 * scene loader.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CountrySelectionButtonListener : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}

    void OnClick () {
        // Renaming this button's GameObject changes the stored country value.
        LevelSelectionManager.instance.selectedOponentCountry = gameObject.name;
        Debug.Log("--->>>> " + LevelSelectionManager.instance.selectedOponentCountry);
        ControllerScript.LoadGamePlayScene();
    }
}
