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

        public static float unscaledDeltaTime
        {
            get { return Engine.unscaledDeltaTime; }
        }

        public static float time
        {
            get { return (float)Engine.time; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)Engine.unscaledTime; }
        }

        public static int frameCount
        {
            get { return Engine.frameCount; }
        }

        public static float fixedDeltaTime
        {
            get { return Engine.fixedDeltaTime; }
            set { Engine.fixedDeltaTime = value > 0.0001f ? value : 0.0001f; }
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
