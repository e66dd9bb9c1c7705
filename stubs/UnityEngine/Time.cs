// Stand-in for UnityEngine's Time, read from the engine's simulated clock: deltaTime is the frame
// time scaled by timeScale (fixedDeltaTime inside FixedUpdate and physics messages),
// realtimeSinceStartup is the simulated unscaled time.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.inFixedStep ? Engine.fixedDeltaTime : Engine.deltaTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)Engine.unscaledTime; }
        }

        public static float timeScale
        {
            get { return Engine.timeScale; }
            set
            {
                if (value < 0f)
                {
                    Debug.LogError("Time.timeScale can't be negative.");
                    return;
                }
                Engine.timeScale = value;
            }
        }
    }
}
