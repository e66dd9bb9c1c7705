using UnityEngine;

public class GroundTextures : MonoBehaviour {
	public Material bg;
	public Material ground;
	public static int TexturesNumber = 1;
	// Use this for initialization
	void Start () {
		int id = UnityEngine.Random.Range(1, 6);
		TexturesNumber = id;
		bg.mainTexture  = Instantiate(Resources.Load("Textures/" + id)) as Texture2D;
		ground.mainTexture = Instantiate(Resources.Load("Textures/g" + id)) as Texture2D;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
