using UnityEngine;

//to attach this script to some object, first add the TextMesh component to this object

public class FPSTest : MonoBehaviour {
	private float updateInterval = 0.5f;
	private float accum   = 0;
	private int   frames  = 0;
	private float fpsRate = 0;
	private float totalTime =0;
	private float timeleft  = 0;

	void Start () {
		Application.targetFrameRate = 60;
		timeleft = updateInterval;    
	}
	
	// Update is called once per frame
	void Update () {
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 ) {
			fpsRate = accum/frames;
			GetComponent<TextMesh>().text = "FPS = "+fpsRate.ToString("f2");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
	private void checkFPSforEveryPlay()
	{
	
	}
}
