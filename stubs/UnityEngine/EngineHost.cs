// The host's entry into the engine stand-in (Unity has no public call for this): it registers the
// scenes and prefabs the Unity editor would hold and runs frames.
//
// Scenes: RegisterScene(name, build) in build-settings order (the first is build index 0).
// LoadScene loads at once between frames (the game's own loads wait for the frame's end).
// Loading destroys every object not kept with DontDestroyOnLoad, then calls build; Awake/OnEnable
// of everything build creates run after build returns, in creation order, for active objects.
//
// Prefabs: CreateAsset(name) makes a template root; objects parented under it (or made with
// CreateAsset and then parented) are part of the template. Templates get no messages and are
// never found by Find/FindGameObjectWithTag/FindObjectOfType. Parent a new object under the
// template before adding scripts to it (a scene object gets Awake as soon as a script is added).
// RegisterPrefab(path, root) makes Resources.Load(path) return it; Instantiate copies it.
//
// Frames: Step() runs one frame of FrameTime unscaled seconds: pending scene load; Start for new
// scripts; FixedUpdate and physics in fixed 0.02 s steps of scaled time; Update; Invoke timers
// and coroutines; animators; LateUpdate; OnGUI; end-of-frame coroutines; end-of-frame destroys;
// a scene load requested during the frame; input frame advance.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameTime = 1f / 30f;

        private static string persistentDataPath;
        private static string resourcesPath;

        // Application.persistentDataPath: env var GAME_SAVE_DIR or "<current dir>/save" by default;
        // created if missing; setting it reloads PlayerPrefs from there.
        public static string PersistentDataPath
        {
            get
            {
                if (persistentDataPath == null)
                {
                    string fromEnvironment = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                    persistentDataPath = Path.GetFullPath(string.IsNullOrEmpty(fromEnvironment)
                        ? Path.Combine(Directory.GetCurrentDirectory(), "save")
                        : fromEnvironment);
                }
                Directory.CreateDirectory(persistentDataPath);
                return persistentDataPath;
            }
            set
            {
                persistentDataPath = Path.GetFullPath(value);
                Directory.CreateDirectory(persistentDataPath);
                PlayerPrefs.Reload();
            }
        }

        // Folder of the text resources (Resources.Load of "Teams/X" reads Teams/X.xml and so on).
        public static string ResourcesPath
        {
            get { return resourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
            set
            {
                resourcesPath = value;
                Resources.ClearTextCache();
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            Engine.RegisterScene(name, build);
        }

        public static GameObject CreateAsset(string name)
        {
            GameObject go = new GameObject(name);
            go.assetRoot = true;
            go.RefreshAssetFlag();
            return go;
        }

        public static void RegisterPrefab(string path, GameObject prefab)
        {
            if (!prefab.IsAsset)
            {
                prefab.assetRoot = true;
                prefab.RefreshAssetFlag();
            }
            Engine.prefabs[Resources.NormalizePath(path)] = prefab;
        }

        public static void LoadScene(string name)
        {
            Engine.HostLoad(Engine.SceneIndex(name));
        }

        public static void Step()
        {
            Engine.Step();
        }

        // Start for the scripts made during the last frame, as Unity runs it before the next frame's
        // input: the host calls it before it delivers a command.
        public static void RunPendingStarts()
        {
            Engine.RunStarts();
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Engine.Step();
            }
        }

        // Unscaled seconds: ceil(seconds / FrameTime) frames.
        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling((double)seconds / FrameTime - 1e-4));
        }

        // For tests: destroys every scene object (DontDestroyOnLoad ones too), drops invokes,
        // coroutines and pending loads, sets Time back to 0 and timeScale to 1, clears GUI labels
        // and input, keeps registered scenes and prefabs, and reloads PlayerPrefs.
        public static void Reset()
        {
            Engine.Reset();
        }

        public static IEnumerable<GameObject> RootObjects
        {
            get { return new List<GameObject>(Engine.RootObjects()); }
        }

        public static IReadOnlyList<string> GuiLabels
        {
            get { return Engine.guiLabels; }
        }
    }
}
