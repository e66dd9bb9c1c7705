/*
 * Provides static hooks to start, stop, pause and resume a replay recording, all with empty
 * bodies, plus show, which only calls stopRecording; the HUD's replay button goes through show.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReplayManager : MonoBehaviour
{
    private float updateInterval = 0.5F;
    private float accum = 0;
    private int frames = 0;
    private float timeleft;
    private float fpsRate;
    private static bool iseverplaySupported = false;
    // Use this for initialization
    void Start()
    {
    }

    public static void startRecording()
    {
    }

    public static void stopRecording()
    {
    }

    public static void pauseRecording()
    {
    }

    public static void resumeRecording()
    {
    }

    public static void show()
    {
        stopRecording();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void checkFPSforEveryPlay()
    {
        Debug.Log("//// start recording.9 ");
    }
}
