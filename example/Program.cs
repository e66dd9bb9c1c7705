/*
 * The start: plays the Unity player's part for the game. It registers the scenes and menu
 * prefabs the editor would hold, opens the Loading scene (what lives across scenes) and then
 * MainMenu, and runs the typed commands from a script file or standard input.
 *
 *   dotnet run --project example -- [script] [--save <folder>] [--json-ads]
 *
 * PlayerPrefs and saved tournaments go to --save, else $GAME_SAVE_DIR, else ./save. --json-ads
 * loads the ad configuration from the bundled JSON in place of the XML.
 */
using System;
using System.IO;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string script = null;
            string save = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? "save";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--save" && i + 1 < args.Length) save = args[++i];
                else if (args[i] == "--json-ads") Host.JsonAds = true;
                else if (args[i] == "--help") { Console.WriteLine(Commands.Help); return 0; }
                else script = args[i];
            }
            TextWriter screen = Console.Out;
            Console.SetOut(new RepeatFilter(screen));
            EngineHost.PersistentDataPath = Path.GetFullPath(save);
            Host.Start();
            Commands commands = new Commands(screen);
            TextReader input = script != null ? File.OpenText(script) : Console.In;
            if (script == null) Console.WriteLine("type help for the commands");
            string line;
            while ((line = input.ReadLine()) != null && commands.Run(line))
            {
            }
            Console.Out.Flush();
            return 0;
        }
    }

    /// <summary>Writes the console lines through, folding a block of up to eight lines that
    /// repeats at once (a script logging or failing every frame) into a count.</summary>
    class RepeatFilter : TextWriter
    {
        readonly TextWriter inner;
        readonly System.Text.StringBuilder current = new System.Text.StringBuilder();
        readonly System.Collections.Generic.List<string> recent = new System.Collections.Generic.List<string>();
        int period;
        int repeats;

        public RepeatFilter(TextWriter inner) { this.inner = inner; }

        public override System.Text.Encoding Encoding { get { return inner.Encoding; } }

        public override void Write(char value)
        {
            if (value == '\r') return;
            if (value != '\n') { current.Append(value); return; }
            string line = current.ToString();
            current.Clear();
            if (period > 0 && line == recent[recent.Count - period])
            {
                repeats++;
                Remember(line);
                return;
            }
            FlushRepeats();
            for (int p = 1; p <= 8 && period == 0; p++)
            {
                if (recent.Count < 2 * p - 1 || line != recent[recent.Count - p]) continue;
                bool same = true;
                for (int i = 1; i < p && same; i++) same = recent[recent.Count - i] == recent[recent.Count - p - i];
                if (same) period = p;
            }
            inner.WriteLine(line);
            Remember(line);
        }

        void Remember(string line)
        {
            recent.Add(line);
            if (recent.Count > 16) recent.RemoveAt(0);
        }

        void FlushRepeats()
        {
            if (repeats > 0) inner.WriteLine("  (the last " + (period == 1 ? "line" : period + " lines") + " repeated " + (repeats + period - 1) / period + " more times)");
            repeats = 0;
            period = 0;
        }

        /// <summary>Ends any run of repeats; the next line starts afresh.</summary>
        public override void Flush()
        {
            FlushRepeats();
            recent.Clear();
            inner.Flush();
        }
    }
}
