/*
 * Points the two materials at flag textures loaded from Resources under Flags/ plus each team's
 * name from ControllerScript, and stores the instance in share so other code can call updateFlags
 * after names change.
 */
using UnityEngine;

public class FlagScript : MonoBehaviour {
	public Material ownFlag;
	public Material OppFlag;
	public static FlagScript share;
	// Use this for initialization
	void OnEnable(){
		Awaker();
	}

	void Awake () {
		Awaker();
	}

	private void Awaker(){
		share = this;
		ownFlag.mainTexture = Resources.Load("Flags/"+ControllerScript.team1Name) as Texture2D;
		OppFlag.mainTexture = Resources.Load("Flags/"+ControllerScript.team2Name) as Texture2D;
	}

	/// <summary>
	/// Awake and OnEnable both run the same loading on first activation.
	/// </summary>
	public void updateFlags(){
		ownFlag.mainTexture = Resources.Load("Flags/"+ControllerScript.team1Name) as Texture2D;
		OppFlag.mainTexture = Resources.Load("Flags/"+ControllerScript.team2Name) as Texture2D;
	}
}
