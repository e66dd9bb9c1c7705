using UnityEngine;

public class LoadingMenuManager : MonoBehaviour {
	int number = 0;

	// Use this for initialization
	void Start () {
		number =UnityEngine.Random.Range (1, 5);
		switch (number) {
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			break;
		case 5:
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
