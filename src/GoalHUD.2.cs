using UnityEngine;
using UnityEngine.UI;
 

public class GoalHUD : MonoBehaviour {

 


// Use this for initialization
void Start () {


}

// Update is called once per frame
void Update () {


}

public void GoalFixed()
{


}

public void GoalRestart()
{




}
 

  

}
