/*
 * The typed commands, one a line, that play the game through the host: load a scene, open a
 * prefab, set a game value, click or press a button, send a message, set input, wait, and show
 * what is on screen and what is saved. Scripts made in the last frame get Start before a command,
 * as in Unity; every command but wait, frames, show, match and prefs is followed by one frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Runs typed commands against the game hosted by EngineHost. Run splits a line into words,
    /// runs Starts still pending, and switches on the first word. Commands that change the game are
    /// followed by one EngineHost.Step, while the commands that only report or run time return
    /// early. Find, FindIn and Matches locate active objects by name. Click, Hold and Invoke replay
    /// a button's OnClickWiring, and Call and Convert invoke any method with its text arguments
    /// turned into typed values. The reports go to the output writer, which Show briefly swaps for
    /// a buffer, and any exception becomes one "error:" line so the session goes on.
    /// </summary>
    public class Commands
    {
        /// <summary>
        /// Every report is written here. Show swaps in a buffer while it walks an object's children
        /// and puts this writer back before it prints.
        /// </summary>
        TextWriter output;

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>
        /// Printed by the help command. The names listed here are the verbs that the switch in Run
        /// accepts.
        /// </summary>
        public const string Help =
            "load <scene>                 load MainMenu, Football_Match, TeamSelectionScene, VictoryMenu or Penalty\n" +
            "open <prefab>                open a screen by Resources path or InstantiateMenuManager field, as the\n" +
            "                             main menu's mode buttons would (it replaces an open main menu)\n" +
            "set <Class.field> <value>    set a game value, e.g. set GameModeManager.mode LEAGUE\n" +
            "click <object> [method [args..]]  tap a button (its On Click), or call a method on the object\n" +
            "press <object> / release <object> hold and lift a hold button (pass, kick, sprint, power)\n" +
            "send <object> <message> [arg]     SendMessage, e.g. an animation event or InAppFailed\n" +
            "input axis <name> <value> | key <KeyCode> on|off | button <name> on|off | mouse <x> <y>\n" +
            "wait <seconds> | frames <n>  let the game run\n" +
            "show [object]                the active objects with texts, images, sliders and buttons; a named\n" +
            "                             object also with its transform, sprite, text, animation and textures\n" +
            "match                        the match state, clock, score and ball\n" +
            "prefs                        PlayerPrefs and the saved team lists\n" +
            "quit                         quit through Application.Quit";

        /// <summary>Runs one line; false when the session should end.</summary>
        public bool Run(string line)
        {
            // Quoted text stays one word. A blank line or a line starting with # is skipped: it
            // gets no echo, no pending Starts and no frame.
            List<string> words = Split(line);
            if (words.Count == 0 || words[0].StartsWith("#")) return true;
            // Anything the game has written to the console is pushed out first, so it appears
            // before the echo of this command and not after it.
            Console.Out.Flush();
            output.WriteLine("> " + line.Trim());
            // Only the verb is lower-cased. Arguments keep the case they were typed in, so object
            // names must match exactly.
            string verb = words[0].ToLowerInvariant();
            string[] args = words.Skip(1).ToArray();
            try
            {
                // This runs inside the try, so an exception thrown from a Start is printed as an
                // error line like any other. It runs before every verb, even help and quit.
                EngineHost.RunPendingStarts();
                switch (verb)
                {
                    case "quit":
                    case "exit":
                        // Returning false is the only way Run ends the session.
                        Application.Quit();
                        return false;
                    case "help":
                        output.WriteLine(Help);
                        return true;
                    case "load":
                        EngineHost.LoadScene(args[0]);
                        break;
                    case "open":
                        Open(args[0]);
                        break;
                    case "set":
                        Set(args[0], args[1]);
                        break;
                    case "click":
                        // With more words after the object name, click calls that method instead
                        // of the button's On Click list.
                        Click(Find(args[0]), args.Skip(1).ToArray());
                        break;
                    case "press":
                    case "release":
                        Hold(Find(args[0]), verb == "press");
                        break;
                    case "send":
                        // The argument is passed as a plain string. It is not converted the way
                        // click arguments are.
                        if (args.Length > 2) Find(args[0]).SendMessage(args[1], args[2]);
                        else Find(args[0]).SendMessage(args[1]);
                        break;
                    case "input":
                        Input(args);
                        break;
                    // wait, frames, show, match and prefs return early, so they add no extra Step.
                    // wait and frames already advance the game themselves.
                    case "wait":
                        EngineHost.RunSeconds(float.Parse(args[0], CultureInfo.InvariantCulture));
                        return true;
                    case "frames":
                        EngineHost.RunFrames(int.Parse(args[0]));
                        return true;
                    case "show":
                        Show(args.Length > 0 ? Find(args[0]) : null);
                        return true;
                    case "match":
                        Match();
                        return true;
                    case "prefs":
                        Prefs();
                        return true;
                    default:
                        output.WriteLine("unknown command; try help");
                        return true;
                }
                // One frame runs after each state-changing command, so its effects are processed
                // before the next line is read.
                EngineHost.Step();
                Console.Out.Flush();
            }
            catch (Exception e)
            {
                // Reflection wraps an exception thrown inside an invoked method in
                // TargetInvocationException; unwrapping it prints the game's own message. A
                // missing argument word also lands here, as an index error, and Run still returns
                // true.
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                output.WriteLine("error: " + e.Message);
            }
            return true;
        }

        /// <summary>
        /// Whitespace splits words except inside double quotes, and the quote marks themselves are
        /// dropped. Example: click Row1 SetName "New Team" gives four words, the last being New
        /// Team.
        /// </summary>
        static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            StringBuilder word = null;
            bool quoted = false;
            foreach (char c in line.Trim())
            {
                // A quote starts a word even when nothing follows it, so a pair of quotes with
                // nothing between them yields an empty-string word.
                if (c == '"') { quoted = !quoted; word = word ?? new StringBuilder(); continue; }
                if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (word != null) { words.Add(word.ToString()); word = null; }
                    continue;
                }
                (word = word ?? new StringBuilder()).Append(c);
            }
            // The last word is added here. An unclosed quote makes the rest of the line one word.
            if (word != null) words.Add(word.ToString());
            return words;
        }

        /// <summary>
        /// First looks for a GameObject field of that name on the live InstantiateMenuManager.
        /// Otherwise the name is used as a Resources path.
        /// </summary>
        static void Open(string name)
        {
            // GetField with no binding flags finds public fields only, instance or static.
            FieldInfo field = typeof(InstantiateMenuManager).GetField(name);
            UnityEngine.Object prefab = field != null && field.FieldType == typeof(GameObject) && InstantiateMenuManager.instance != null
                ? (GameObject)field.GetValue(InstantiateMenuManager.instance) : Resources.Load<GameObject>(name);
            // The is-check also rejects a null result from Resources.Load, so an unknown name
            // throws here and nothing is destroyed.
            if (!(prefab is GameObject)) throw new ArgumentException("no prefab " + name);
            // As the main menu's mode buttons would: the new screen replaces an open main menu.
            if (MenuListineer.instance != null) UnityEngine.Object.Destroy(MenuListineer.instance.transform.root.gameObject);
            // Destroying the main menu's root object takes the whole menu hierarchy with it, not
            // only the object that holds the listener.
            UnityEngine.Object.Instantiate(prefab);
        }

        /// <summary>
        /// The name is split at its last dot, so the class part may carry a namespace. Example: set
        /// GameModeManager.mode LEAGUE finds the class GameModeManager and the member mode, and
        /// parses LEAGUE as that enum, ignoring case. A name with no dot makes Substring throw,
        /// which Run prints as an error.
        /// </summary>
        static void Set(string name, string value)
        {
            int dot = name.LastIndexOf('.');
            // Assembly.GetType needs the full type name. A class in the global namespace is found
            // by its bare name.
            Type type = typeof(GameConstants).Assembly.GetType(name.Substring(0, dot));
            if (type == null) throw new ArgumentException("no class " + name.Substring(0, dot));
            string member = name.Substring(dot + 1);
            // Only public static members are looked at. When a field and a property share the
            // name, the field is used.
            FieldInfo field = type.GetField(member, BindingFlags.Public | BindingFlags.Static);
            PropertyInfo property = type.GetProperty(member, BindingFlags.Public | BindingFlags.Static);
            Type valueType = field != null ? field.FieldType : property != null ? property.PropertyType : null;
            if (valueType == null) throw new ArgumentException("no static value " + name);
            // No nearby object is passed, so a GameObject value is looked up across all root
            // objects.
            object converted = Convert(value, valueType, null);
            if (field != null) field.SetValue(null, converted);
            else property.SetValue(null, converted);
        }

        /// <summary>An active object by name (a "(Clone)" suffix may be left out) or by the end of
        /// its path, e.g. "Row1/Points".</summary>
        public static GameObject Find(string name)
        {
            // Root objects are searched in EngineHost's order, each one depth first. The first
            // match wins, so an ambiguous name resolves to the earliest object found.
            foreach (GameObject root in EngineHost.RootObjects.ToList())
            {
                GameObject found = FindIn(root.transform, name);
                if (found != null) return found;
            }
            throw new ArgumentException("no active object " + name);
        }

        static GameObject FindIn(Transform t, string name)
        {
            // An inactive object hides its whole subtree from the search.
            if (!t.gameObject.activeInHierarchy) return null;
            if (Matches(t, name)) return t.gameObject;
            for (int i = 0; i < t.childCount; i++)
            {
                GameObject found = FindIn(t.GetChild(i), name);
                if (found != null) return found;
            }
            return null;
        }

        static bool Matches(Transform t, string name)
        {
            // Walks the path parts from last to first, moving one parent up at each step. Example:
            // Row1/Points matches an object named Points whose parent is named Row1 or
            // Row1(Clone), whatever sits above them. Running out of parents fails the match.
            string[] parts = name.Split('/');
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null || (t.name != parts[i] && t.name != parts[i] + "(Clone)")) return false;
            }
            return true;
        }

        /// <summary>
        /// Without a method name, the object must carry OnClickWiring and an enabled Button. A hold
        /// button is pressed and released; any other button runs every wiring component in order.
        /// </summary>
        static void Click(GameObject go, string[] args)
        {
            if (args.Length > 0)
            {
                Call(go, args[0], args.Skip(1).ToArray());
                return;
            }
            OnClickWiring wiring = go.GetComponent<OnClickWiring>();
            if (wiring == null) throw new ArgumentException(go.name + " is not a button; name a method");
            UnityEngine.UI.Button button = go.GetComponent<UnityEngine.UI.Button>();
            if (button != null && !button.enabled) throw new InvalidOperationException(go.name + " is disabled");
            if (wiring.releaseMethod != null)
            {
                Hold(go, true);
                // The button stays held for three frames, so the game's per-frame code sees it
                // down before the release.
                EngineHost.RunFrames(3);
                Hold(go, false);
                return;
            }
            foreach (OnClickWiring call in go.GetComponents<OnClickWiring>()) Invoke(call, call.method);
        }

        /// <summary>
        /// Uses only the first wiring component. A release on a button with no release method calls
        /// its click method again.
        /// </summary>
        static void Hold(GameObject go, bool down)
        {
            OnClickWiring wiring = go.GetComponent<OnClickWiring>();
            if (wiring == null) throw new ArgumentException(go.name + " is not a button");
            Invoke(wiring, down ? wiring.method : wiring.releaseMethod ?? wiring.method);
        }

        /// <summary>
        /// With no target, the button's own object receives the method by SendMessage. Otherwise
        /// the method is looked up by name on the target, public or not. An object argument is
        /// passed before a string argument, which is converted to the first parameter's type; with
        /// neither, the call takes no arguments.
        /// </summary>
        static void Invoke(OnClickWiring wiring, string method)
        {
            if (wiring.target == null)
            {
                wiring.gameObject.SendMessage(method);
                return;
            }
            MethodInfo info = wiring.target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            object[] values = wiring.objectArgument != null ? new object[] { wiring.objectArgument }
                : wiring.stringArgument != null ? new[] { Convert(wiring.stringArgument, info.GetParameters()[0].ParameterType, null) } : new object[0];
            info.Invoke(wiring.target, values);
        }

        /// <summary>Calls a method on the first component of the object that has it (Component.method
        /// picks the component), turning each text argument into the parameter's type.</summary>
        static void Call(GameObject go, string method, string[] args)
        {
            // Component.method is split at the first dot, and the component is matched by its
            // simple class name.
            string typeName = null;
            if (method.Contains("."))
            {
                typeName = method.Substring(0, method.IndexOf('.'));
                method = method.Substring(method.IndexOf('.') + 1);
            }
            foreach (Component component in go.GetComponents<Component>())
            {
                if (typeName != null && component.GetType().Name != typeName) continue;
                foreach (MethodInfo info in component.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    // Among several overloads with the same number of parameters, the first one
                    // reflection lists is called.
                    if (info.Name != method || info.GetParameters().Length != args.Length) continue;
                    ParameterInfo[] parameters = info.GetParameters();
                    object[] values = new object[args.Length];
                    // The object itself is passed as the nearby object, so GameObject arguments
                    // are looked for in its own hierarchy first.
                    for (int i = 0; i < args.Length; i++) values[i] = Convert(args[i], parameters[i].ParameterType, go);
                    info.Invoke(component, values);
                    return;
                }
            }
            throw new ArgumentException(go.name + " has no " + method + " taking " + args.Length + " argument(s)");
        }

        /// <summary>
        /// The checks run in this order: string, GameObject, enum (ignoring case), bool, int,
        /// float, then any type with a public constructor taking only floats. Numbers always use a
        /// dot as the decimal sign. Example: 1,2,3 becomes three floats and needs a constructor
        /// with exactly three float parameters, such as Vector3's.
        /// </summary>
        static object Convert(string text, Type type, GameObject near)
        {
            if (type == typeof(string)) return text;
            if (type == typeof(GameObject))
            {
                // A name is first searched under the nearby object's root, then among all root
                // objects. If neither finds it, Find throws.
                GameObject found = near != null ? FindIn(near.transform.root, text) : null;
                return found != null ? found : Find(text);
            }
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(bool)) return bool.Parse(text);
            if (type == typeof(int)) return int.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(float)) return float.Parse(text, CultureInfo.InvariantCulture);
            float[] numbers = text.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
            ConstructorInfo constructor = type.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == numbers.Length
                && c.GetParameters().All(p => p.ParameterType == typeof(float)));
            if (constructor == null) throw new ArgumentException("cannot read " + text + " as " + type.Name);
            return constructor.Invoke(numbers.Cast<object>().ToArray());
        }

        static void Input(string[] args)
        {
            // Only on, down or 1 counts as pressed. Any other word, or a missing third word, means
            // released.
            bool on = args.Length > 2 && (args[2] == "on" || args[2] == "down" || args[2] == "1");
            switch (args[0])
            {
                case "axis":
                    // For axis, the third word is a number and not an on/off flag.
                    ControlFreak2.CF2Input.SetAxis(args[1], float.Parse(args[2], CultureInfo.InvariantCulture));
                    break;
                case "key":
                    ControlFreak2.CF2Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), args[1], true), on);
                    break;
                case "button":
                    ControlFreak2.CF2Input.SetButton(args[1], on);
                    break;
                case "mouse":
                    ControlFreak2.CF2Input.mousePosition = new Vector3(float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture), 0);
                    break;
                default:
                    throw new ArgumentException("input axis|key|button|mouse");
            }
        }

        /// <summary>
        /// Prints the scene name and time scale. Then either every root or only the named object's
        /// subtree, the named object always printed and followed by its details, and last the GUI
        /// labels EngineHost holds.
        /// </summary>
        void Show(GameObject only)
        {
            output.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale);
            if (only != null) Show(only.transform, 0, true);
            else foreach (GameObject root in EngineHost.RootObjects) Show(root.transform, 0);
            if (only != null) Details(only);
            foreach (string label in EngineHost.GuiLabels) output.WriteLine("gui: " + label);
        }

        /// <summary>Prints an active object when it has something to show (a tag, text, image,
        /// slider, button, game script or sound playing), a child that has, or always when named.</summary>
        bool Show(Transform t, int depth, bool always = false)
        {
            // An object turned off on its own skips its whole subtree, even if its children are
            // active.
            if (!t.gameObject.activeSelf) return false;
            StringBuilder line = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
            // Marks the line's length before any tag or component text. If the length is still the
            // same afterwards, the object has nothing of its own to show.
            int plain = line.Length;
            if (t.tag != "Untagged") line.Append(" #").Append(t.tag);
            foreach (Component c in t.GetComponents<Component>()) Describe(c, line);
            // Children are written to a buffer first, so the parent's line can come before them
            // and be left out when neither it nor any child shows anything.
            StringWriter children = new StringWriter();
            TextWriter saved = output;
            output = children;
            bool shown = false;
            // The |= operator, unlike ||, still visits every child after one has been shown.
            for (int i = 0; i < t.childCount; i++) shown |= Show(t.GetChild(i), depth + 1);
            output = saved;
            if (line.Length == plain && !shown && !always) return false;
            output.WriteLine(line);
            output.Write(children.ToString());
            return true;
        }

        /// <summary>
        /// Each component adds at most one piece, chosen by the first type that matches. A game
        /// script from the game's own assembly shows its class name in braces; other components,
        /// such as Transform, add nothing. An image's fill shows only below 1.
        /// </summary>
        static void Describe(Component c, StringBuilder line)
        {
            if (c is Text) line.Append(" \"").Append(((Text)c).text).Append('"');
            else if (c is Image)
            {
                Image image = (Image)c;
                if (image.sprite != null) line.Append(" [").Append(image.sprite.name).Append(']');
                if (image.fillAmount < 1) line.Append(" fill ").Append(image.fillAmount.ToString("0.00"));
            }
            else if (c is AudioSource) { if (((AudioSource)c).isPlaying) line.Append(" playing ").Append(((AudioSource)c).clip.name); }
            else if (c is Slider) line.Append(" slider ").Append(((Slider)c).value.ToString("0.00"));
            else if (c is UnityEngine.UI.Button) { if (!((UnityEngine.UI.Button)c).enabled) line.Append(" (disabled)"); }
            else if (c is OnClickWiring) line.Append(" -> ").Append(((OnClickWiring)c).method);
            else if (c is MonoBehaviour && c.GetType().Assembly == typeof(GameConstants).Assembly)
                line.Append(" {").Append(c.GetType().Name).Append('}');
        }

        /// <summary>What the scene helpers change on the named object, a line each: its transform,
        /// sprite, 3D text, the animation or animator state playing, and its scripts' material
        /// textures.</summary>
        void Details(GameObject go)
        {
            // The line shows world position and rotation but local scale.
            Transform t = go.transform;
            output.WriteLine("  position " + t.position + ", rotation " + t.eulerAngles + ", scale " + t.localScale);
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null) output.WriteLine("  sprite " + (sprite.sprite != null ? sprite.sprite.name : "none"));
            TextMesh mesh = go.GetComponent<TextMesh>();
            if (mesh != null) output.WriteLine("  text \"" + mesh.text + "\"");
            Animation animation = go.GetComponent<Animation>();
            // The animation line names the last clip started, if it is still playing.
            string clip = animation != null ? animation.played.LastOrDefault() : null;
            if (animation != null) output.WriteLine("  animation " + (clip != null && animation.IsPlaying(clip) ? "playing " + clip : "stopped"));
            Animator animator = go.GetComponent<Animator>();
            if (animator != null && animator.runtimeAnimatorController != null)
            {
                AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
                // The state name is found by testing each of the controller's state names with
                // IsName. If none matches, the name prints as empty.
                output.WriteLine("  animator state " + animator.runtimeAnimatorController.states.Select(s => s.name).FirstOrDefault(state.IsName)
                    + " at " + state.normalizedTime.ToString("0.00", CultureInfo.InvariantCulture));
            }
            // Lists every non-null public Material field on each script of the object, with its
            // main texture's name.
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    Material material = field.FieldType == typeof(Material) ? (Material)field.GetValue(script) : null;
                    if (material != null) output.WriteLine("  " + field.Name + " texture " + (material.mainTexture != null ? material.mainTexture.name : "none"));
                }
            }
        }

        void Match()
        {
            // CoreGame.inGame is read as the running match; when it is null nothing more is
            // printed.
            CoreGame game = CoreGame.inGame;
            if (game == null) { output.WriteLine("no match"); return; }
            Ball ball = game.sphere;
            // Team names come from ControllerScript's static fields; the scores come from the
            // CoreGame instance.
            output.WriteLine("state " + game.GetState() + ", minute " + CoreGame.gameTime + ", score "
                + ControllerScript.team1Name + " " + game.score_local + " - " + game.score_visiting + " " + ControllerScript.team2Name
                + ", ball at " + ball.transform.position + (ball.owner != null ? " owned by " + ball.owner.name : ""));
        }

        void Prefs()
        {
            string folder = Application.persistentDataPath;
            output.WriteLine("saved in " + folder);
            // PlayerPrefs.json is printed verbatim when it exists.
            string prefs = Path.Combine(folder, "PlayerPrefs.json");
            if (File.Exists(prefs)) output.WriteLine(File.ReadAllText(prefs));
            // Files are read in sorted name order. Each is read as an ArrayList of teams through
            // BinaryFormatter with a TeamSaveBinder, and a file that fails to read ends the
            // command with an error.
            foreach (string file in Directory.GetFiles(folder, "*.dat").OrderBy(f => f))
            {
                StringBuilder line = new StringBuilder(Path.GetFileName(file)).Append(':');
                using (FileStream stream = File.OpenRead(file))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new TeamSaveBinder();
                    foreach (object team in (ArrayList)formatter.Deserialize(stream))
                    {
                        // Tournament and league teams print their name and points. Any other entry
                        // adds only a comma.
                        if (team is tournamentTeam t) line.Append(' ').Append(t.name).Append(' ').Append(t.pointss).Append("pt");
                        else if (team is leaguaeTeam l) line.Append(' ').Append(l.name).Append(' ').Append(l.pointss).Append("pt");
                        line.Append(',');
                    }
                }
                // Example: two league teams give "x.dat: A 3pt, B 1pt" once the last comma is
                // trimmed.
                output.WriteLine(line.ToString().TrimEnd(','));
            }
        }
    }
}
