/*
 * The menu prefabs the Unity editor would hold: one for every InstantiateMenuManager field and
 * every path the scripts pass to Resources.Load, each with the script that menu runs and the
 * children, tags and fields that script reads. Buttons carry their On Click wiring.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Menus
    {
        /// <summary>
        /// Shorthand used throughout the builders: returns the transform of the given object, so
        /// children can be parented with T(x) instead of x.transform.
        /// </summary>
        static Transform T(GameObject go) { return go.transform; }

        /// <summary>
        /// Creates the root through Build.Asset and adds a component of type T1 to it. The new
        /// component comes back through the out parameter, so each builder gets a typed script it
        /// can fill in while still returning the root. The tag defaults to null, and AdController
        /// is the only caller that passes one ("UI").
        /// </summary>
        static GameObject Menu<T1>(string name, out T1 script, string tag = null) where T1 : Component
        {
            GameObject root = Build.Asset(name, tag);
            script = root.AddComponent<T1>();
            return root;
        }

        /// <summary>
        /// Creates a scriptless root that holds only a "Title" label. Callers that need behaviour
        /// add components to the returned object themselves, as Register does for the achievements
        /// panel.
        /// </summary>
        static GameObject Panel(string name, string title)
        {
            GameObject root = Build.Asset(name);
            Build.Label(root.transform, "Title", title);
            return root;
        }

        /// <summary>Registers every menu prefab and fills the InstantiateMenuManager fields.</summary>
        public static void Register(InstantiateMenuManager m)
        {
            m.loadingMenu = Loading();
            m.mainMenu = MainMenu();
            m.suddenDeath = SuddenDeath();
            m.worldMap = WorldMap();
            m.teamSelection = TeamSelection();
            m.settingMenu = Setting();
            m.rateMenu = RateUs();
            m.insufficientMenu = Insufficient();
            m.gymMenu = Gym();
            // Toast, Bomb and BombPrints are plain panels with no script attached.
            m.toast = Panel("Toast", "");
            m.summaryMenu = Summary();
            m.matchendQuick = MatchEndQuick();
            m.matchendLeague = MatchEndLeague();
            m.pauseMenu = Pause();
            m.alertMenu = Alert();
            m.versusMenu = Versus();
            m.playerAchievement = Panel("PlayerAchievement", "Achievements");
            // AchievementManager goes on the Panel root after it is built, because Panel adds no
            // script of its own.
            m.playerAchievement.AddComponent<AchievementManager>();
            m.entryFee = Panel("EntryFee", "Entry fee");
            m.noAdsMenu = NoVideo();
            m.bomb = Panel("Bomb", "");
            m.BombPrintsSprite = Panel("BombPrints", "");
            m.StadiumSelectionMenu = Panel("StadiumSelection", "Stadium");
            m.WorldcupMenu = WorldCup();
            m.wcFinalDialog = WcFinal("WcFinalDialog");
            m.wcLossMenu = WcFinal("WcLossMenu");
            m.WCMatchEndMenuManager = WcMatchEnd();
            m.wcknockOuts = WcKnockOuts();
            m.PlayerLineUpMenu3d = Panel("PlayerLineUp", "Line-up");
            m.OpenChest = Chest();
            // Both fields point at one GameObject. A change made through CollectCoins is also seen
            // through OpenChest, and the other way round.
            m.CollectCoins = m.OpenChest;
            m.WCMatchCollectCoins = WcCollectCoins();
            m.WorldCupUnlockDialog = Panel("WorldCupUnlock", "World cup unlocked");
            m.FreeKickDialog = Panel("FreeKick", "Free kick");
            m.UILeagueSummary = LeagueSummary();
            m.UILeaguaeLevelsMenu = LeagueLevels();
            m.ChallengeInstruction = ChallengeInstruction();
            Match.RegisterPositions(m);

            // Team selection, versus and insufficient-amount are registered under their paths
            // using the same objects already stored on m, not new copies.
            EngineHost.RegisterPrefab("Menus/TeamSelectMenu", m.teamSelection);
            EngineHost.RegisterPrefab("Menus/TournamentMenu", Tournament());
            EngineHost.RegisterPrefab("Menus/VersusMenu", m.versusMenu);
            // The same versus object is registered under two paths, so loading either path gets
            // the same root.
            EngineHost.RegisterPrefab("SubMenus/VersusMenu3d", m.versusMenu);
            // Tournament, Career, Header and AdController are built only here. They are reachable
            // only through their registered paths, because no InstantiateMenuManager field holds
            // them.
            EngineHost.RegisterPrefab("Menus/CareerMenu", Panel("CareerMenu", "Career"));
            // Passing true makes Header take the Build.Asset branch, the same kind of root the
            // other registered menus use.
            EngineHost.RegisterPrefab("SubMenus/Header", Header(true));
            EngineHost.RegisterPrefab("SubMenus/InsufficientAmoutDialog", m.insufficientMenu);
            EngineHost.RegisterPrefab("AdController", AdController());
        }

        static GameObject Loading()
        {
            LoadingMenuManager script;
            // The script is only attached here. Apart from the title label, this builder assigns
            // none of its fields.
            GameObject root = Menu("LoadingMenu", out script);
            Build.Label(T(root), "Title", "Loading...");
            return root;
        }

        static GameObject MainMenu()
        {
            MenuListineer menu;
            GameObject root = Menu("MainMenuUI", out menu);
            // mainMenuPanel has to be assigned before the next line, because the rest of the
            // main-menu widgets hang off its transform.
            menu.mainMenuPanel = Build.Obj("MainMenuPanel", T(root));
            Transform main = T(menu.mainMenuPanel);
            Build.Label(main, "Title", "Football");
            // Settings and Shop both call changeState, and only their string argument differs.
            // That argument ("OnSetting" or "OnShop") is what separates the two clicks.
            GameObject settings = Build.Button(main, "Settings", menu, "changeState");
            settings.GetComponent<OnClickWiring>().stringArgument = "OnSetting";
            GameObject shop = Build.Button(main, "Shop", menu, "changeState");
            shop.GetComponent<OnClickWiring>().stringArgument = "OnShop";
            // Unlike the buttons above, PlayFriendly and MoreGames pass null as the target. Each
            // one then gets its own component added directly to the button object.
            GameObject play = Build.Button(main, "PlayFriendly", null, "OnClick");
            play.AddComponent<PlayMatchHUD>();
            GameObject more = Build.Button(main, "MoreGames", null, "OnClick");
            more.AddComponent<OpenUrlOnButtonClick>().androidURL = "com.example.moregames";

            // DailyRewardsScript and ModeSelection are added to the main panel object, not to the
            // root. Their fields point at widgets built under that panel.
            DailyRewardsScript daily = main.gameObject.AddComponent<DailyRewardsScript>();
            // The daily-reward button is wired to the DailyRewardsScript created just above, so
            // that component must exist before this call.
            daily.dailyChallengeButton = Build.Button(main, "DailyReward", daily, "playDailyChallengeButton");
            daily.remainingTime = Build.Label(main, "RemainingTime");

            ModeSelection modes = main.gameObject.AddComponent<ModeSelection>();
            // Each mode badge is a label, but the script stores the label's GameObject, not its
            // Text.
            modes.quickMode = Build.Label(main, "QuickModeBadge", "Quick match").gameObject;
            modes.tournamentMode = Build.Label(main, "TournamentModeBadge", "Sudden death").gameObject;
            modes.worldCupMode = Build.Label(main, "WorldCupModeBadge", "World cup").gameObject;

            // The banner's animated child starts closed; the tween opens it once the menu has started.
            GameObject banner = Build.Obj("Banner", main);
            EasyTween tween = banner.AddComponent<EasyTween>();
            // The tween's rectTransform field holds a GameObject here: the Message label under the
            // banner.
            tween.rectTransform = Build.Label(T(banner), "Message", "Play now").gameObject;
            tween.rectTransform.SetActive(false);
            // ActivateOnEnable gets a reference to the tween on the same banner object.
            banner.AddComponent<ActivateOnEnable>().EasyTweenStart = tween;

            // The settings panel is a sibling of the main panel under the root, and it carries its
            // own SettingListineer.
            menu.settingPanel = Build.Obj("SettingPanel", T(root));
            SettingListineer setting = menu.settingPanel.AddComponent<SettingListineer>();
            // SettingButtons is shared with the standalone SettingMenu, so both get the same title
            // and the same four buttons.
            SettingButtons(T(menu.settingPanel), setting);

            // The loading panel holds only a title label and has no script.
            menu.loadingPanel = Build.Obj("LoadingPanel", T(root));
            Build.Label(T(menu.loadingPanel), "Title", "Loading...");

            menu.shopPanel = Build.Obj("ShopPanel", T(root));
            Build.Label(T(menu.shopPanel), "Title", "Shop");
            // ShopListineer is created inline and passed straight in as the Close button's target,
            // so the shop panel has no other reference to it.
            Build.Button(T(menu.shopPanel), "Close", menu.shopPanel.AddComponent<ShopListineer>(), "closeShopButtonClicked");
            return root;
        }

        /// <summary>
        /// Each entry in the list is written as child name, colon, method name, in the same shape
        /// as the separate Build.Button calls. For example, "Sound:soundButtonClicked" pairs the
        /// Sound child with soundButtonClicked on setting.
        /// </summary>
        static void SettingButtons(Transform panel, SettingListineer setting)
        {
            Build.Label(panel, "Title", "Settings");
            Build.Buttons(panel, setting,
                "Sound:soundButtonClicked", "Close:closeSettingButtonClicked",
                "FreeCoins:freeCoinsButtonClicked", "MoreGames:moreGamesButtonClicked");
        }

        static GameObject Setting()
        {
            SettingListineer setting;
            // Unlike the main menu's settings panel, this SettingListineer sits on a root of its
            // own.
            GameObject root = Menu("SettingMenu", out setting);
            SettingButtons(T(root), setting);
            return root;
        }

        /// <summary>
        /// With asset true, the header is built as an asset. With false, it is made through
        /// Build.Obj with a null parent. Both branches use the name "Header" and the tag "Header".
        /// </summary>
        public static GameObject Header(bool asset)
        {
            GameObject root = asset ? Build.Asset("Header", "Header") : Build.Obj("Header", null, "Header");
            Build.Label(T(root), "CoinsCaption", "Coins");
            // CoinsCaption is fixed text. Only the second label, "Coins", is stored, as coinsLabel
            // on HeaderMenuListener.
            root.AddComponent<HeaderMenuListener>().coinsLabel = Build.Label(T(root), "Coins");
            return root;
        }

        static GameObject SuddenDeath()
        {
            UiSuddenDeathTournamentScript s;
            GameObject root = Menu("SuddenDeathMenu", out s);
            Build.Label(T(root), "Title", "Sudden death");
            // The three arrays share a length of 8, and the loop fills index i of each one from
            // the same slot.
            s.flags = new Image[8];
            s.locked = new GameObject[8];
            s.playerNames = new Text[8];
            // Slot names are 1-based while the indices are 0-based. For i = 0, the child "Slot1"
            // supplies flags[0], playerNames[0] and locked[0].
            for (int i = 0; i < 8; i++)
            {
                GameObject slot = Build.Obj("Slot" + (i + 1), T(root));
                s.flags[i] = Build.Picture(T(slot), "Flag");
                // Frame is parented under the flag image's own GameObject, not under the slot.
                // That is why flags[i] must be assigned on the line before.
                Build.Picture(T(s.flags[i].gameObject), "Frame");
                s.playerNames[i] = Build.Label(T(slot), "Team");
                s.locked[i] = Build.Label(T(slot), "Locked", "locked").gameObject;
            }
            s.message = Build.Label(T(root), "Message");
            s.totalKOTeamsLabel = Build.Label(T(root), "KnockedOut");
            // Only Next is kept on the script, as nextBtn. Back is wired but not stored.
            s.nextBtn = Build.Button(T(root), "Next", s, "nextButtonClicked");
            Build.Button(T(root), "Back", s, "backButtonClicked");
            return root;
        }

        static GameObject WorldMap()
        {
            UiWorldMapMenuListener s;
            GameObject root = Menu("WorldMap", out s);
            Build.Label(T(root), "Title", "Challenges");
            // continentLocks takes its length from this array, so adding or removing a league name
            // resizes the locks with it.
            string[] leagues = { "La Liga", "Premier League", "Bundesliga" };
            s.continentLocks = new GameObject[leagues.Length];
            for (int i = 0; i < leagues.Length; i++)
            {
                GameObject league = Build.Obj(leagues[i], T(root));
                // Each league object is passed as its own click argument to SelectContinent. The
                // Button component is added after the wiring.
                Build.Wire(league, s, "SelectContinent", league);
                league.AddComponent<UnityEngine.UI.Button>();
                // Each lock sits under its league and is created with false as the fourth
                // argument.
                s.continentLocks[i] = Build.Obj("Lock", T(league), null, false);
            }
            // The two arrays differ in length. Thirteen locks, named Lock0 to Lock12, are built
            // beside twelve team objects, named "1" to "12".
            s.regionTeams = new GameObject[12];
            s.teamLocks = new GameObject[13];
            for (int i = 0; i < 13; i++) s.teamLocks[i] = Build.Obj("Lock" + i, T(root), "Untagged", false);
            for (int i = 0; i < 12; i++)
            {
                // These names start at "1". TeamSelection names its country buttons from "0".
                s.regionTeams[i] = Build.Obj((i + 1).ToString(), T(root));
                s.regionTeams[i].AddComponent<Image>();
                s.regionTeams[i].AddComponent<UnityEngine.UI.Button>();
                // As with the leagues, each team object is passed as its own argument to
                // SelectCountry.
                Build.Wire(s.regionTeams[i], s, "SelectCountry", s.regionTeams[i]);
            }
            s.instructionLabel = Build.Label(T(root), "Instruction");
            Build.Buttons(T(root), s, "WatchVideo:watchVideoButton", "PromoGame:openPromoGame", "Back:backButtonClicked");
            // The challenge-mode section carries its own ChallengeMordeListener, which is separate
            // from the world-map script. Its two buttons target that listener.
            GameObject challenge = Build.Obj("ChallengeMode", T(root));
            ChallengeMordeListener c = challenge.AddComponent<ChallengeMordeListener>();
            Build.Button(T(challenge), "Refresh", c, "ChallengeMode");
            Build.Button(T(challenge), "Back", c, "backButtonClicked");
            return root;
        }

        static GameObject TeamSelection()
        {
            UiRegionTeamSelectionMenuListener s;
            GameObject root = Menu("TeamSelectMenu", out s);
            Build.Label(T(root), "Title", "Choose a country");
            // continentParent is assigned first, because every continent button below is parented
            // under it.
            s.continentParent = Build.Obj("Continents", T(root));
            string[] continents = { "America", "Africa", "Oceania", "Asia", "Europe", "League" };
            s.continents = new GameObject[continents.Length];
            for (int i = 0; i < continents.Length; i++)
            {
                s.continents[i] = Build.Obj(continents[i], T(s.continentParent));
                s.continents[i].AddComponent<UnityEngine.UI.Button>();
                // Each continent button sends itself to SelectContinent, and its index in
                // s.continents matches its place in the names array, for example "Africa" at index
                // 1.
                Build.Wire(s.continents[i], s, "SelectContinent", s.continents[i]);
            }
            s.currentContinentIndicator = Build.Label(T(root), "ContinentMarker", "<").gameObject;
            s.countryList = Build.Obj("Countries", T(root));
            s.regions = new GameObject[12];
            for (int i = 0; i < 12; i++)
            {
                // The country buttons are children of countryList, named "0" to "11", and passed
                // false as the fourth argument. regions[i] holds the one named i.ToString().
                GameObject country = Build.Obj(i.ToString(), T(s.countryList), null, false);
                country.AddComponent<Image>();
                country.AddComponent<UnityEngine.UI.Button>();
                // Every country also gets a CountrySelectionButtonListener and a Name label
                // besides the SelectCountry wiring.
                country.AddComponent<CountrySelectionButtonListener>();
                Build.Label(T(country), "Name");
                Build.Wire(country, s, "SelectCountry", country);
                s.regions[i] = country;
            }
            // current and currentContinentIndicator are plain labels whose GameObjects the script
            // stores as markers.
            s.current = Build.Label(T(root), "CurrentMarker", "*").gameObject;
            Build.Button(T(root), "Back", s, "backButtonClicked");
            return root;
        }

        static GameObject RateUs()
        {
            RateUsListineer s;
            GameObject root = Menu("RateMenu", out s);
            Build.Label(T(root), "Title", "Rate us");
            Build.Button(T(root), "Rate", s, "RateButtonClicked");
            Build.Button(T(root), "Close", s, "closeRateButtonClicked");
            return root;
        }

        static GameObject Insufficient()
        {
            InsufficientAmountDialogListener s;
            GameObject root = Menu("InsufficientDialog", out s);
            Build.Label(T(root), "Title", "Coins needed");
            s.descriptionLabel = Build.Label(T(root), "Description");
            s.neededCoinsLabel = Build.Label(T(root), "NeededCoins");
            Build.Button(T(root), "Ok", s, "okButtonClicked");
            // closeButton is stored, but Ok is only wired.
            s.closeButton = Build.Button(T(root), "Close", s, "closeButtonClicked");
            // EarnCoins is a sub-object of the dialog with its own EarnCoinsMenuListener, so its
            // WatchVideo and Back buttons target that listener and not the dialog script.
            GameObject earn = Build.Obj("EarnCoins", T(root));
            EarnCoinsMenuListener e = earn.AddComponent<EarnCoinsMenuListener>();
            Build.Button(T(earn), "WatchVideo", e, "ShowRewardVideo");
            Build.Button(T(earn), "Back", e, "backButtonClicked");
            return root;
        }

        static GameObject Gym()
        {
            UiPlayerGymMenuScript s;
            GameObject root = Menu("GymMenu", out s);
            Build.Label(T(root), "Title", "Player gym");
            s.addSpeed = Build.Button(T(root), "AddSpeed", s, "increaseStaminaButton");
            s.addAttack = Build.Button(T(root), "AddAttack", s, "increaseStrengthButton");
            s.addPower = Build.Button(T(root), "AddKick", s, "increaseKickButton");
            // The price labels are children of the three buttons, so they depend on addSpeed,
            // addAttack and addPower being assigned first. The Speed and Attack names map to the
            // stamina and strength prices.
            s.buyStaminaLabel = Build.Label(T(s.addSpeed), "Price");
            s.buyStrengthLabel = Build.Label(T(s.addAttack), "Price");
            s.buyKickLabel = Build.Label(T(s.addPower), "Price");
            s.player_current_staminaValue = Build.Label(T(root), "SpeedValue");
            s.player_current_strengthValue = Build.Label(T(root), "AttackValue");
            s.player_current_kickValue = Build.Label(T(root), "KickValue");
            s.Speed = Build.Picture(T(root), "SpeedBar");
            s.Attack = Build.Picture(T(root), "AttackBar");
            s.Power = Build.Picture(T(root), "KickBar");
            // Back here calls BackButtonClicked with a capital B, unlike the lowercase
            // backButtonClicked used on the other menus.
            Build.Buttons(T(root), s, "ColorUp:colorUp", "ColorDown:colorDown", "Back:BackButtonClicked");
            GameObject flags = Build.Obj("Countries", T(root));
            s.countryFlag = new GameObject[12];
            // The loop bound comes from the array, so the 12 set above fixes how many Country0 to
            // Country11 buttons are built.
            for (int i = 0; i < s.countryFlag.Length; i++)
            {
                GameObject flag = Build.Obj("Country" + i, T(flags));
                flag.AddComponent<Image>();
                flag.AddComponent<UnityEngine.UI.Button>();
                Build.Label(T(flag), "Name");
                Build.Wire(flag, s, "SelectCountry", flag);
                s.countryFlag[i] = flag;
            }
            // Fill runs last, after every field and child above has been set.
            Build.Fill(s);
            return root;
        }

        static GameObject Summary()
        {
            RoundUpMenuListener s;
            GameObject root = Menu("SummaryMenu", out s);
            s.currentRoundLabel = Build.Label(T(root), "Round");
            s.status = Build.Label(T(root), "Status");
            // Own and Other use the same child names (Flag, Team, Passes, Attacks, Goals,
            // Injuries). What tells them apart is the parent each one hangs under and the field it
            // lands in.
            GameObject own = Build.Obj("Own", T(root));
            s.team1Flag = Build.Picture(T(own), "Flag");
            s.ownTeamLabel = Build.Label(T(own), "Team");
            s.totalPass = Build.Label(T(own), "Passes");
            s.totalAttacks = Build.Label(T(own), "Attacks");
            s.totalGoals = Build.Label(T(own), "Goals");
            s.totalDeaths = Build.Label(T(own), "Injuries");
            GameObject other = Build.Obj("Other", T(root));
            s.team2Flag = Build.Picture(T(other), "Flag");
            s.otherTeamLabel = Build.Label(T(other), "Team");
            s.oTotalPass = Build.Label(T(other), "Passes");
            s.oTotalAttacks = Build.Label(T(other), "Attacks");
            s.oTotalGoals = Build.Label(T(other), "Goals");
            s.oTotalDeaths = Build.Label(T(other), "Injuries");
            Build.Button(T(root), "Continue", s, "continueButtonClicked");
            return root;
        }

        static GameObject MatchEndQuick()
        {
            TournamentMatchEndMenuManager s;
            GameObject root = Menu("MatchEndQuick", out s);
            // The quick variant leaves the title text unset. The league variant below differs only
            // in its root name and its "League match" title.
            s.menuTitleLabel = Build.Label(T(root), "Title");
            s.team1Label = Build.Label(T(root), "Team1");
            s.team2Label = Build.Label(T(root), "Team2");
            s.goalsLabel = Build.Label(T(root), "Goals");
            s.nextMatchButton = Build.Button(T(root), "NextMatch", s, "nextMatchButtonClicked");
            Build.Button(T(root), "Restart", s, "restartButtonClicked");
            Build.Button(T(root), "Quit", s, "QuitMatchButtonClicked");
            Build.Fill(s);
            return root;
        }

        static GameObject MatchEndLeague()
        {
            TournamentMatchEndMenuManager s;
            GameObject root = Menu("MatchEndLeague", out s);
            s.menuTitleLabel = Build.Label(T(root), "Title", "League match");
            s.team1Label = Build.Label(T(root), "Team1");
            s.team2Label = Build.Label(T(root), "Team2");
            s.goalsLabel = Build.Label(T(root), "Goals");
            s.nextMatchButton = Build.Button(T(root), "NextMatch", s, "nextMatchButtonClicked");
            Build.Button(T(root), "Restart", s, "restartButtonClicked");
            Build.Button(T(root), "Quit", s, "QuitMatchButtonClicked");
            Build.Fill(s);
            return root;
        }

        static GameObject Pause()
        {
            PauseListineer s;
            GameObject root = Menu("PauseMenu", out s);
            // PauseButtons has to run before the Find below, because it is what creates the Resume
            // child.
            PauseButtons(root, s);
            // Resume's On Click also closes the menu (GameObject.SetActive(false) on its root).
            Build.Wire(root.transform.Find("Resume").gameObject, root, "SetActive").stringArgument = "false";
            return root;
        }

        /// <summary>A pause screen: its buttons, and time stopped while it is shown.</summary>
        public static void PauseButtons(GameObject panel, PauseListineer s)
        {
            panel.AddComponent<PauseScreenTime>();
            Build.Label(T(panel), "Title", "Paused");
            Build.Buttons(T(panel), s,
                "Resume:resumeButtonClicked", "Restart:restartButtonClicked", "Home:homeButtonClicked",
                "FreeCoins:freeCoinsButtonClicked", "MoreGames:moreGamesButtonClicked");
        }

        static GameObject Alert()
        {
            AlertDialogManager s;
            GameObject root = Menu("AlertDialog", out s);
            // alertBoxBody is assigned first, because the description and both buttons are its
            // children and not the root's.
            s.alertBoxBody = Build.Obj("Body", T(root));
            s.descriptionLabel = Build.Label(T(s.alertBoxBody), "Description");
            Build.Button(T(s.alertBoxBody), "Ok", s, "okButtonClicked");
            s.closeButton = Build.Button(T(s.alertBoxBody), "Close", s, "closeButtonClicked");
            return root;
        }

        static GameObject Versus()
        {
            SelectEnemyPlayerScript s;
            GameObject root = Menu("VersusMenu", out s);
            Build.Label(T(root), "Title", "Versus");
            GameObject own = Build.Obj("Own", T(root));
            s.team1Name = Build.Label(T(own), "Team");
            s.team1Flag = Build.Picture(T(own), "Flag");
            // Each stat comes as a bar from Build.Bar plus a separate label. The own side and the
            // opponent side mirror each other under Own and Opponent.
            s.ownTeamSkills = Build.Bar(T(own), "Skills");
            s.ownSkillsLabel = Build.Label(T(own), "SkillsLabel");
            s.Speed = Build.Bar(T(own), "Speed");
            s.SpeedLabel = Build.Label(T(own), "SpeedLabel");
            s.Attack = Build.Bar(T(own), "Attack");
            s.AttackLabel = Build.Label(T(own), "AttackLabel");
            s.Defence = Build.Bar(T(own), "Defence");
            s.DefenceLabel = Build.Label(T(own), "DefenceLabel");
            GameObject other = Build.Obj("Opponent", T(root));
            s.team2Name = Build.Label(T(other), "Team");
            s.team2Flag = Build.Picture(T(other), "Flag");
            s.opponentTeamSkills = Build.Bar(T(other), "Skills");
            s.opponentSkillsLabel = Build.Label(T(other), "SkillsLabel");
            s.SpeedOpponent = Build.Bar(T(other), "Speed");
            s.SpeedOpponentLabel = Build.Label(T(other), "SpeedLabel");
            s.AttackOpponent = Build.Bar(T(other), "Attack");
            s.AttackOpponentLabel = Build.Label(T(other), "AttackLabel");
            s.DefenceOpponent = Build.Bar(T(other), "Defence");
            s.DefenceOppnentLabel = Build.Label(T(other), "DefenceLabel");
            // The team-browsing and buy buttons sit under Opponent, next to the opponent stats
            // they change.
            Build.Buttons(T(other), s,
                "Up:buttonUpClicked", "Down:buttonDownClicked", "TeamUp:ChangeTeamUp",
                "TeamDown:ChangeTeamDown", "Choose:updateTeam", "Buy:buyButtonClicked");
            s.playerPriceLabel = Build.Label(T(other), "Price");
            s.currentRegion = Build.Label(T(root), "Region");
            Build.Button(T(root), "ChangeRegion", s, "changeRegion");
            s.timeLabel = Build.Label(T(root), "MatchTime");
            Build.Button(T(root), "TimeUp", s, "increaseTime");
            Build.Button(T(root), "TimeDown", s, "decreaseTime");
            s.levelInstructions = Build.Label(T(root), "Instructions");
            // Of the root-level buttons, only StartMatch is stored, as nextButton.
            s.nextButton = Build.Button(T(root), "StartMatch", s, "startMatchButtonClicked");
            Build.Button(T(root), "Substitutes", s, "openPlayerSubstitutionMenu");
            Build.Button(T(root), "Back", s, "backButtonClicked");
            Build.Fill(s);
            // FlagScript lives on its own Flags child and gets its own Fill call, separate from
            // the versus script's.
            Build.Fill(Build.Obj("Flags", T(root)).AddComponent<FlagScript>());
            return root;
        }

        static GameObject NoVideo()
        {
            NoVideoAlertDialogManager s;
            GameObject root = Menu("NoVideoDialog", out s);
            s.description = Build.Label(T(root), "Description");
            Build.Button(T(root), "Ok", s, "okButtonClicked");
            return root;
        }

        /// <summary>
        /// Builds four rows for one group. For example, index 2 is "Row3", with a Flag picture and
        /// the labels Won, Lost, Drawn and Points.
        /// </summary>
        static GameObject[] GroupRows(Transform group)
        {
            GameObject[] rows = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                rows[i] = Build.Obj("Row" + (i + 1), group);
                Build.Picture(T(rows[i]), "Flag");
                foreach (string column in new[] { "Won", "Lost", "Drawn", "Points" }) Build.Label(T(rows[i]), column);
            }
            return rows;
        }

        static GameObject WorldCup()
        {
            wcGroupStage s;
            GameObject root = Menu("WorldCupMenu", out s);
            Build.Label(T(root), "Title", "World cup");
            s.matchTitleLabel = Build.Label(T(root), "Match");
            s.group = Build.Label(T(root), "Group");
            s.progressPercentage = Build.Label(T(root), "Progress");
            // The four group objects must exist before GroupRows runs, because the rows are
            // parented under gA to gD.
            s.gA = Build.Obj("GroupA", T(root));
            s.gB = Build.Obj("GroupB", T(root));
            s.gC = Build.Obj("GroupC", T(root));
            s.gD = Build.Obj("GroupD", T(root));
            s.wcGroupA = GroupRows(T(s.gA));
            s.wcGroupB = GroupRows(T(s.gB));
            s.wcGroupC = GroupRows(T(s.gC));
            s.wcGroupD = GroupRows(T(s.gD));
            Build.Buttons(T(root), s,
                "ShowA:groupA", "ShowB:groupB", "ShowC:groupC", "ShowD:groupD", "Next:nextButtonClicked",
                "Back:backButtonClicked");
            // This line builds the Reset button, then a Caption label under it. resetWC holds that
            // caption label, not the button.
            s.resetWC = Build.Label(T(Build.Button(T(root), "Reset", s, "resetWorldCup")), "Caption", "Reset All");
            return root;
        }

        /// <summary>
        /// This builder is called twice with different names, so the final dialog and the loss menu
        /// are two separate objects with the same layout.
        /// </summary>
        static GameObject WcFinal(string name)
        {
            wcFinalDialogue s;
            GameObject root = Menu(name, out s);
            s.alertBoxBody = Build.Obj("Body", T(root));
            s.descriptionLabel = Build.Label(T(s.alertBoxBody), "Description");
            s.coinLabel = Build.Label(T(s.alertBoxBody), "Coins");
            // The coin label also gets an NGUICountingLabelScript on its own GameObject.
            s.coinLabel.gameObject.AddComponent<NGUICountingLabelScript>();
            Build.Button(T(s.alertBoxBody), "Ok", s, "okButtonClicked");
            s.closeButton = Build.Button(T(s.alertBoxBody), "Close", s, "closeButtonClicked");
            return root;
        }

        static GameObject WcMatchEnd()
        {
            wcEndMatchSummary s;
            GameObject root = Menu("WcMatchEnd", out s);
            s.bonusLabel = Build.Label(T(root), "Result");
            s.team1Label = Build.Label(T(root), "Team1");
            s.team2Label = Build.Label(T(root), "Team2");
            s.GoalLabel = Build.Label(T(root), "Goals");
            s.coinsEarn = Build.Label(T(root), "Coins");
            s.poss = Build.Bar(T(root), "Possession");
            s.pass = Build.Bar(T(root), "Passing");
            s.attack = Build.Bar(T(root), "Attacking");
            // DoubleCoins has to be assigned here first, because the caption, the coin text and
            // DoubleCoinBase below are all its children.
            s.DoubleCoins = Build.Button(T(root), "DoubleCoins", s, "ShowRewardVideo");
            s.DoubleIt = Build.Label(T(s.DoubleCoins), "Caption");
            s.coins2xTextWC = Build.Label(T(s.DoubleCoins), "Coins");
            s.DoubleCoinBase = Build.Obj("DoubleCoinBase", T(s.DoubleCoins));
            s.EarnCoins = Build.Button(T(root), "EarnCoins", s, "CollectCoins");
            s.nextMatchButton = Build.Button(T(root), "NextMatch", s, "nextMatchButtonClicked");
            s.mainmenuButton = Build.Button(T(root), "Quit", s, "QuitMatchButtonClicked");
            s.restartButton = Build.Button(T(root), "Restart", s, "restartButtonClicked");
            Build.Fill(s);
            return root;
        }

        /// <summary>
        /// Builds count pictures named name plus a 1-based number, each with a Team label under it.
        /// For example, ("Semi", 4) gives Semi1 to Semi4 at indices 0 to 3.
        /// </summary>
        static Image[] Slots(Transform parent, string name, int count)
        {
            Image[] slots = new Image[count];
            for (int i = 0; i < count; i++)
            {
                slots[i] = Build.Picture(parent, name + (i + 1));
                Build.Label(T(slots[i].gameObject), "Team");
            }
            return slots;
        }

        static GameObject WcKnockOuts()
        {
            wcKnockOutStage s;
            GameObject root = Menu("WcKnockOuts", out s);
            Build.Label(T(root), "Title", "Knockouts");
            // The bracket halves at each stage: 8 quarter slots, 4 semi slots, 2 final slots, then
            // one Winner picture.
            s.qualifiers = Slots(T(root), "Quarter", 8);
            s.semiFinalist = Slots(T(root), "Semi", 4);
            s.Finalist = Slots(T(root), "Final", 2);
            s.Winner = Build.Picture(T(root), "Winner");
            s.WinnerLabel = Build.Label(T(root), "WinnerName");
            // Fireworks is created with false as the fourth argument, like the other hidden
            // objects in this file.
            s.fireworks = Build.Obj("Fireworks", T(root), null, false);
            s.nextBtn = Build.Button(T(root), "Next", s, "nextButtonClicked");
            Build.Button(T(root), "Back", s, "backBtn");
            return root;
        }

        static GameObject Chest()
        {
            OpenChest s;
            GameObject root = Menu("OpenChest", out s);
            s.ClickToOpen = Build.Label(T(root), "Caption");
            Build.Button(T(root), "Chest", s, "Open");
            // Coin and ChestVFX are passed false as the fourth argument, the same flag used for
            // the locks. BgVFX is not.
            s.Coin = Build.Obj("Coin", T(root), null, false);
            s.ChestVFX = Build.Obj("ChestVFX", T(root), null, false);
            s.ChestVFX.AddComponent<DestroyEffects>();
            s.BgVFX = Build.Obj("BgVFX", T(root));
            // Resources.Load runs when Register runs and returns null if nothing is found at a
            // path. The array order sets the indices: ChestOpen is 0 and CoinCollect is 1.
            s.SoundEffects = new[] { Resources.Load<AudioClip>("Sounds/ChestOpen"), Resources.Load<AudioClip>("Sounds/CoinCollect") };
            s.ChestAnim = Build.Obj("ChestModel", T(root)).AddComponent<Animator>();
            // CoinAnim is added to the Coin object stored above, so the Coin line must come first.
            s.CoinAnim = s.Coin.AddComponent<Animator>();
            // Animators.Chest gets both animators only after both have been created.
            Animators.Chest(s.ChestAnim, s.CoinAnim);
            Build.Obj("ChestCamera", T(root)).AddComponent<CameraShake>();
            Build.Fill(s);
            return root;
        }

        static GameObject WcCollectCoins()
        {
            WCollectCoins s;
            GameObject root = Menu("WcCollectCoins", out s);
            Build.Button(T(root), "Collect", s, "CollectButtonClicked");
            Build.Fill(s);
            return root;
        }

        static GameObject LeagueSummary()
        {
            UILeaguaeMatchEndMenuManager s;
            GameObject root = Menu("LeagueSummary", out s);
            // Unlike the other end screens, this one stores only its title. Its three buttons are
            // wired but not kept.
            s.menuTitleLabel = Build.Label(T(root), "Title", "League");
            Build.Buttons(T(root), s,
                "NextMatch:nextMatchButtonClicked", "Restart:restartButtonClicked",
                "Quit:QuitMatchButtonClicked");
            Build.Fill(s);
            return root;
        }

        static GameObject LeagueLevels()
        {
            LeaguaeLevelsMenuManager s;
            GameObject root = Menu("LeagueMenu", out s);
            Build.Label(T(root), "Title", "League");
            s.matchTitleLabel = Build.Label(T(root), "MatchNumber");
            s.matchSubTitleLabel = Build.Label(T(root), "Subtitle");
            GameObject table = Build.Obj("Table", T(root));
            // The ten rows carry Won, Lost, Drawn, Points and a Team label. GroupRows uses a Flag
            // picture in place of the Team label.
            s.leaguaeTeamsRankingArray = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                GameObject row = Build.Obj("Row" + (i + 1), T(table));
                foreach (string column in new[] { "Won", "Lost", "Drawn", "Points", "Team" }) Build.Label(T(row), column);
                s.leaguaeTeamsRankingArray[i] = row;
            }
            // menuItemsWidget is an empty Items object beside the table.
            s.menuItemsWidget = Build.Obj("Items", T(root));
            Build.Button(T(root), "Next", s, "nextButtonClicked");
            Build.Button(T(root), "Back", s, "backButtonClicked");
            return root;
        }

        static GameObject ChallengeInstruction()
        {
            ChallengeInstructionManager s;
            GameObject root = Menu("ChallengeInstruction", out s);
            s.Instuctions = Build.Label(T(root), "Instructions");
            Build.Button(T(root), "Close", s, "closeButtonClicked");
            return root;
        }

        static GameObject Tournament()
        {
            TorunamentLevelsMenuManager s;
            GameObject root = Menu("TournamentMenu", out s);
            s.matchTitleLabel = Build.Label(T(root), "Title");
            s.tournamentTeamContainer = Build.Obj("Matches", T(root));
            // Four cells, Match1 to Match4, each with an Anchor, a Round label, an Opponent group
            // (Flag, Name), a Skill group (Bar, Value) and a Lock label. None of these is stored
            // on the script; only the container holding them is.
            for (int i = 0; i < 4; i++)
            {
                Transform cell = T(Build.Obj("Match" + (i + 1), T(s.tournamentTeamContainer)));
                Build.Obj("Anchor", cell);
                Build.Label(cell, "Round");
                Transform team = T(Build.Obj("Opponent", cell));
                Build.Picture(team, "Flag");
                Build.Label(team, "Name");
                Transform skill = T(Build.Obj("Skill", cell));
                Build.Picture(skill, "Bar");
                Build.Label(skill, "Value");
                Build.Label(cell, "Lock", "locked");
            }
            // The arrow is a ">" label, and its GameObject is stored as the current-match pointer.
            s.arrowPointingCurrentMatch = Build.Label(T(root), "Arrow", ">").gameObject;
            Build.Button(T(root), "Next", s, "nextButtonClicked");
            Build.Button(T(root), "Back", s, "backButtonClicked");
            return root;
        }

        static GameObject AdController()
        {
            AdController s;
            // This is the only Menu call that passes a tag, "UI". Five listener components are
            // then added next to AdController on the same root.
            GameObject root = Menu("AdController", out s, "UI");
            root.AddComponent<AdmobAdListener>();
            root.AddComponent<FacebookAdListener>();
            root.AddComponent<ChartboostAdListener>();
            root.AddComponent<UnityAdListener>();
            root.AddComponent<TapJoyAdListener>();
            return root;
        }
    }
}
