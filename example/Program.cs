// The host's part that Unity would play: loads the "menu" scene, runs frames and takes typed commands
// (click, axis, wait, show, quit), one a line, until quit or the end of input.
using System;
using System.Globalization;
using System.Text;
using CnControls;
using UnityEngine;
using UnityEngine.UI;

namespace Ocean.Example
{
    public static class Host
    {
        public static void Start()
        {
            // Resets the engine and reloads PlayerPrefs so each Start begins fresh. Both scenes
            // are registered before Load("menu"), and 0.1 seconds are run before any command is
            // read.
            Engine.Reset();
            PlayerPrefs.Reload();
            Engine.Register("menu", Scenes.Menu);
            Engine.Register("game", Scenes.Game);
            Engine.Load("menu");
            Engine.Run(0.1f);
        }

        /// <summary>Carries out one typed command; false for quit.</summary>
        public static bool Do(string line)
        {
            // Splits the line at the first space into cmd and rest. last is the final space inside
            // rest, where click and axis find a trailing number.
            line = line.Trim();
            int space = line.IndexOf(' ');
            string cmd = space < 0 ? line : line.Substring(0, space), rest = space < 0 ? "" : line.Substring(space + 1);
            int last = rest.LastIndexOf(' ');
            switch (cmd)
            {
                case "quit":
                    return false;
                case "click":
                    int n = 0;
                    // A trailing integer becomes the match index, so "click Game/Attack 1" clicks
                    // the second match. In "click Slot (0)", the "(0)" does not parse and stays
                    // part of the path.
                    if (last > 0 && int.TryParse(rest.Substring(last + 1), out n)) rest = rest.Substring(0, last);
                    Click(rest, n);
                    break;
                case "axis":
                    // Uses the invariant culture, so "axis Horizontal 0.5" reads a dot as the
                    // decimal sign on every machine.
                    CnInputManager.SetAxis(rest.Substring(0, last), float.Parse(rest.Substring(last + 1), CultureInfo.InvariantCulture));
                    break;
                case "wait":
                    Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Console.Write(Show());
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("commands: click PATH [N], axis NAME VALUE, wait SECONDS, show, quit");
                    break;
            }
            return true;
        }

        /// <summary>
        /// Recurses up to the root: Wood under Raft gives "Raft/Wood".
        /// </summary>
        static string Path(Transform t)
        {
            return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
        }

        /// <summary>Invokes the Button of the n-th active object whose path ends in path.</summary>
        public static void Click(string path, int n)
        {
            foreach (GameObject go in Engine.All())
            {
                string p = Path(go.transform);
                Button b = go.GetComponent<Button>();
                // n counts down only on qualifying buttons, so n = 0 takes the first. The "/"
                // keeps "Close" from matching "XClose". Inactive objects and objects without a
                // Button never use up the count.
                if (b != null && go.activeInHierarchy && (p == path || p.EndsWith("/" + path)) && n-- == 0)
                {
                    b.onClick.Invoke();
                    return;
                }
            }
            Console.WriteLine("no button " + path);
        }

        /// <summary>Each enabled Canvas, active Text and enabled Image, in hierarchy order.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            foreach (GameObject go in Engine.All())
                if (go.transform.parent == null) Show(go.transform, sb);
            return sb.ToString();
        }

        static void Show(Transform t, StringBuilder sb)
        {
            GameObject go = t.gameObject;
            // An inactive object or a disabled Canvas cuts off its whole subtree.
            if (!go.activeInHierarchy) return;
            Canvas canvas = go.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled) return;
            if (canvas != null) sb.AppendLine("[" + go.name + "]");
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled) sb.AppendLine("  " + Path(t) + ": \"" + text.text + "\"");
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled)
                sb.AppendLine("  " + Path(t) + ": <" + (image.sprite == null ? "" : image.sprite.name) + ">" + (image.fillAmount < 1f ? " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : ""));
            for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), sb);
        }
    }

    static class Program
    {
        static void Main()
        {
            Host.Start();
            string line;
            // Stops at the end of input or when Do returns false for quit.
            while ((line = Console.ReadLine()) != null && Host.Do(line)) { }
        }
    }
}
