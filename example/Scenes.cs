/*
 * The scenes the Unity editor would hold, registered with the engine stand-in so that scene
 * loads reach them: Loading (what lives across scenes, opened once at the start), MainMenu,
 * TeamSelectionScene, VictoryMenu, Penalty and, in Match.cs, Football_Match.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds each scene the engine host can load: Register hands EngineHost one builder method per
    /// scene name, and a later LoadScene of that name runs the builder, which creates that scene's
    /// GameObjects and components. Register runs only once, and it must run before any builder,
    /// because it creates the menu-prefab holder that the Loading builder copies and instantiates
    /// from. Start calls Register, loads Loading and then MainMenu, and calls EngineHost.Step after
    /// each load. JsonAds decides which ad loader component the Loading builder adds.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Set by the first Register call, so every later call returns at once and no scene is
        /// registered twice.
        /// </summary>
        static bool registered;
        /// <summary>
        /// The prefab holder made in Register; it is null until Register runs, and CopyPrefabs and
        /// Loading read its fields.
        /// </summary>
        static InstantiateMenuManager menus;

        /// <summary>The ad configuration the Loading scene's loader reads: the bundled JSON
        /// (AdloadPlistJsonData) in place of the XML (AdloadPlistData).</summary>
        public static bool JsonAds;

        /// <summary>Registers the scenes and prefabs once.</summary>
        public static void Register()
        {
            if (registered) return;
            registered = true;
            GameObject holder = Build.Asset("MenuPrefabs");
            menus = holder.AddComponent<InstantiateMenuManager>();
            Menus.Register(menus);
            EngineHost.RegisterScene("Loading", Loading);
            EngineHost.RegisterScene("MainMenu", MainMenu);
            EngineHost.RegisterScene("TeamSelectionScene", TeamSelection);
            EngineHost.RegisterScene("VictoryMenu", Victory);
            EngineHost.RegisterScene("Penalty", Penalty);
            EngineHost.RegisterScene("Football_Match", Match.Scene);
        }

        /// <summary>What the player does on launch: the Loading scene, then the main menu.</summary>
        public static void Start()
        {
            Register();
            // Loading is opened before MainMenu, and each load is followed by a Step before the
            // next load is asked for.
            EngineHost.LoadScene("Loading");
            EngineHost.Step();
            EngineHost.LoadScene("MainMenu");
            EngineHost.Step();
        }

        /// <summary>
        /// Uses reflection to copy the value of every public GameObject field from the registered
        /// holder onto target. Fields of any other type are left as they are on target.
        /// </summary>
        static void CopyPrefabs(InstantiateMenuManager target)
        {
            foreach (System.Reflection.FieldInfo field in typeof(InstantiateMenuManager).GetFields())
            {
                if (field.FieldType == typeof(GameObject)) field.SetValue(target, field.GetValue(menus));
            }
        }

        static void Loading()
        {
            GameObject managers = Build.Obj("Managers");
            // Gives Managers its own InstantiateMenuManager that carries the same prefab
            // references as the holder.
            CopyPrefabs(managers.AddComponent<InstantiateMenuManager>());
            Build.Obj("CoreLevels", managers.transform).AddComponent<CoreLevels>();
            Build.Obj("LevelSelection").AddComponent<LevelSelectionManager>();
            Build.Obj("Analytics").AddComponent<GameAnalyticsManager>();

            SoundEffectManager sound = Build.Obj("SoundEffects").AddComponent<SoundEffectManager>();
            // For each public AudioSource field of SoundEffectManager, this makes a child object
            // named after the field, loads the clip at "Sounds/" plus the field name, and assigns
            // the source to that field. A field named X gets the clip Sounds/X.
            foreach (System.Reflection.FieldInfo field in typeof(SoundEffectManager).GetFields())
            {
                if (field.FieldType != typeof(AudioSource)) continue;
                AudioSource source = Build.Obj(field.Name, sound.transform).AddComponent<AudioSource>();
                source.clip = Resources.Load<AudioClip>("Sounds/" + field.Name);
                field.SetValue(sound, source);
            }

            GameObject loader = Build.Obj("AdLoader");
            GameObject language = Build.Label(loader.transform, "LanguageDialog", "Choose your language").gameObject;
            GameObject privacy = Build.Label(loader.transform, "PrivacyPolicyDialog", "Privacy policy").gameObject;
            GameObject coins = Build.Label(loader.transform, "RewardedCoinsDialog", "Watch a video for coins").gameObject;
            // The three dialogs start inactive, and whichever ad loader is chosen below gets
            // references to them.
            language.SetActive(false);
            privacy.SetActive(false);
            coins.SetActive(false);
            if (JsonAds)
            {
                AdloadPlistJsonData json = loader.AddComponent<AdloadPlistJsonData>();
                json.isLocalJson = true;
                json.jsonfile = Resources.Load<TextAsset>("Ads/AdJson");
                json.languageDialog = language;
                json.privacypolicyDialog = privacy;
                json.rewardedCoinsDialog = coins;
            }
            else
            {
                AdloadPlistData ads = loader.AddComponent<AdloadPlistData>();
                ads.isLocalXML = true;
                ads.androidXmlDataFile = Resources.Load<TextAsset>("Ads/AdPlist");
                // The iOS file is the same TextAsset as the Android one, so both platforms read
                // one XML.
                ads.iosXmlDataFile = ads.androidXmlDataFile;
                ads.languageDialog = language;
                ads.privacypolicyDialog = privacy;
                ads.rewardedCoinsDialog = coins;
            }
            // Creates a copy of the holder's loadingMenu prefab in this scene.
            Object.Instantiate(menus.loadingMenu);
        }

        static void MainMenu()
        {
            GameObject camera = Build.Obj("Main Camera", null, "MainCamera");
            Camera view = camera.AddComponent<Camera>();
            view.orthographic = true;
            view.orthographicSize = 5;
            GameObject background = Build.Obj("Background");
            background.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Backgrounds/Stadium");
            background.AddComponent<AutoStretchSprite>();
            Menus.Header(false);
            GameObject picker = Build.Obj("ColorPicker");
            picker.AddComponent<ExampleColorReceiver>();
            Build.Obj("Hue", picker.transform).AddComponent<ColorHuePicker>();
            GameObject store = Build.Obj("StoreKit");
            store.AddComponent<IOS_StoreKitManagerScript>();
            store.AddComponent<IAPGameConstants>();
            Build.Obj("Menus").AddComponent<MenuManager>();
        }

        static void TeamSelection()
        {
            Build.Obj("SceneManager").AddComponent<MySceneManager>();
            Build.Obj("Tournament").AddComponent<TorunametManagerScript>();
        }

        static void Victory()
        {
            GameObject root = Build.Obj("Victory");
            Build.Label(root.transform, "Title", "Victory! You won the league.");
            Text count = Build.Label(root.transform, "Trophies");
            // The label's endingValue is 1, the count of trophies won.
            count.gameObject.AddComponent<UICountingLabel>().endingValue = 1;
        }

        /// <summary>A penalty practice (training mode): the ball on the spot, a keeper run by
        /// GoalKeeperScript in the goal at -z and the swipe HUD that shoots toward it.</summary>
        static void Penalty()
        {
            // The mode is set to TRAINING before any object in the scene is built.
            GameModeManager.mode = GameModeManager.GameMode.TRAINING;
            Match.Ground();
            Build.Obj("ShadowBall", null, "ShadowBall");
            Build.Obj("PlayerSelected", null, "PlayerSelected");
            // The ball sits at z = -10, and the keeper is put at z = -21 on the same x (2.75), so
            // it stands 11 units farther along -z than the ball.
            Ball ball = Match.MakeBall(new Vector3(2.75f, 0.11f, -10f));
            GameObject center = Build.Obj("Center", null, new Vector3(2.5f, 0, 0));
            GameObject keeper = Build.Obj("Keeper", null, "GoalKeeper");
            keeper.transform.position = new Vector3(2.75f, 0, -21f);
            CapsuleCollider body = keeper.AddComponent<CapsuleCollider>();
            body.radius = 0.3f;
            body.height = 1.8f;
            // The capsule's center is at half of its 1.8 height, so it spans y from 0 to 1.8 above
            // the keeper's position.
            body.center = new Vector3(0, 0.9f, 0);
            Animators.Keeper(keeper.AddComponent<Animator>(), true);
            // A child named as the right-hand bone is placed at a fixed local offset of (0.3, 1.2,
            // 0.2) from the keeper.
            Build.Obj("mixamorig:RightHand", keeper.transform).transform.localPosition = new Vector3(0.3f, 1.2f, 0.2f);
            GoalKeeperScript script = keeper.AddComponent<GoalKeeperScript>();
            script.ball = ball.transform;
            script.centro_campo = center.transform;

            GameObject hud = Build.Obj("PenaltyHud");
            PenaltyHudListener swipe = hud.AddComponent<PenaltyHudListener>();
            swipe.ball = ball.GetComponent<Rigidbody>();
            // The Swipe button calls buttonPressed on the listener and buttonReleased on the same
            // listener.
            Build.Button(hud.transform, "Swipe", swipe, "buttonPressed", null, "buttonReleased");
            TestSceneButtons test = hud.AddComponent<TestSceneButtons>();
            // TestSceneButtons drives the same ball Rigidbody that the swipe listener holds,
            // through the Shoot button.
            test.baall = ball.GetComponent<Rigidbody>();
            Build.Button(hud.transform, "Shoot", test, "shoot");
        }
    }
}
