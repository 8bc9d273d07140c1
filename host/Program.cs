// The start: does Unity's part and no more. It registers one builder per scene, loads scene 0 as the
// built game would, runs the frame loop and turns typed commands into taps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Reads commands from standard input, one a line: click NAME, type NAME TEXT, choose NAME N,
    /// key escape, wait SECONDS, show [NAME], quit.
    /// </summary>
    public static class Program
    {
        /// <summary>Registers the scene builders by build index.</summary>
        public static void RegisterScenes()
        {
            EngineLoop.RegisterScene(0, "Menu", MenuScene.Build);
            EngineLoop.RegisterScene(1, "MultiPlayer", MultiPlayerScene.Build);
            EngineLoop.RegisterScene(2, "Ludo", LudoScene.Build);
            EngineLoop.RegisterScene(3, "Snake", SnakeScene.Build);
            EngineLoop.RegisterScene(4, "GameOver", GameOverScene.Build);
        }

        public static int Main(string[] args)
        {
            RegisterScenes();
            EngineLoop.LoadFirstScene();
            EngineLoop.Step();
            string line;
            while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
            {
                // Trimming first means a line such as "  # note" is also skipped as a comment, and
                // blank lines are never echoed or run.
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                // Each command is echoed before it runs, so the output interleaves every command
                // with what it printed.
                Console.WriteLine("> " + line);
                // A bad argument, such as "wait abc" or "choose NAME" with no index, throws inside
                // Execute; the catch logs it and the loop reads the next line.
                try
                {
                    // Execute returns false only for quit, so the break then leads straight to
                    // "(host stopped)".
                    if (!Execute(line))
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    // As Unity's console: the exception is logged and the game goes on.
                    Debug.LogException(e);
                }
            }
            Console.WriteLine("(host stopped)");
            return 0;
        }

        /// <summary>Runs one command; false on quit.</summary>
        public static bool Execute(string line)
        {
            // At most two parts, the verb and everything after it. The line is already trimmed and
            // non-empty here, so parts[0] always exists; the remainder is trimmed below because it
            // can keep extra spaces.
            string[] parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            // Only the verb is lowered; rest keeps its case because object names and paths are
            // compared ordinally.
            string verb = parts[0].ToLowerInvariant();
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            switch (verb)
            {
                case "quit":
                    // As closing the app: the engine's quit, so OnApplicationQuit reaches the game.
                    Application.Quit();
                    return false;
                case "wait":
                    // The invariant culture lets "0.5" parse the same under any locale; a missing
                    // or malformed number throws and is logged by Main.
                    EngineLoop.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    return true;
                case "show":
                    // Show ends each of its lines itself, so Write adds no extra blank line.
                    Console.Write(Show(rest));
                    return true;
                case "key":
                    // Every key command presses Escape, whatever its argument. One step follows so
                    // the press is seen within a frame.
                    EngineLoop.PressKey(KeyCode.Escape);
                    EngineLoop.Step();
                    return true;
                case "click":
                    Click(rest);
                    // A step follows each tap, so the listeners' effects are visible to the next
                    // command even when the click found nothing.
                    EngineLoop.Step();
                    return true;
                case "type":
                    // Splitting at the first space keeps spaces inside TEXT, so "type MessageInput
                    // hi there" submits "hi there"; with no TEXT an empty string is submitted.
                    string[] field = rest.Split(' ', 2);
                    InputField input = Find<InputField>(field[0]);
                    if (input != null)
                    {
                        input.Submit(field.Length > 1 ? field[1] : "");
                    }
                    EngineLoop.Step();
                    return true;
                case "choose":
                    // The index is parsed as an int; a missing index makes choice[1] throw, which
                    // Main logs.
                    string[] choice = rest.Split(' ');
                    Dropdown dropdown = Find<Dropdown>(choice[0]);
                    if (dropdown != null)
                    {
                        dropdown.Choose(int.Parse(choice[1], CultureInfo.InvariantCulture));
                    }
                    EngineLoop.Step();
                    return true;
                default:
                    Console.WriteLine("unknown command: " + verb);
                    return true;
            }
        }

        /// <summary>Clicks a Button or Toggle; says so when the tap does nothing.</summary>
        public static bool Click(string name)
        {
            GameObject go = FindObject(name);
            if (go == null)
            {
                Console.WriteLine("no object " + name);
                return false;
            }
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            // A Button wins over a Toggle on the same object, and done is false when the object
            // has neither.
            bool done = button != null ? button.Click() : toggle != null && toggle.Click();
            if (!done)
            {
                Console.WriteLine("(" + name + " ignored the click)");
            }
            return done;
        }

        /// <summary>
        /// One message covers both a missing object and an object without T, and null is returned
        /// in both cases.
        /// </summary>
        private static T Find<T>(string name) where T : Component
        {
            GameObject go = FindObject(name);
            T component = go != null ? go.GetComponent<T>() : null;
            if (component == null)
            {
                Console.WriteLine("no " + typeof(T).Name + " " + name);
            }
            return component;
        }

        /// <summary>An object by name or by path from the scene root; active ones first.</summary>
        public static GameObject FindObject(string name)
        {
            GameObject inactive = null;
            foreach (GameObject go in All())
            {
                // Three matches are accepted: the bare name, the full path, or a path ending in
                // "/" plus the argument. "Row1/Crown" matches
                // "Canvas/LocalMultiplayerResult/Ranking/Row1/Crown" but not "Canvas/Crown", which
                // makes a path the way to choose among several objects with the same name.
                if (go.name == name || PathOf(go) == name || PathOf(go).EndsWith("/" + name, StringComparison.Ordinal))
                {
                    // The first active match in traversal order is returned at once.
                    if (go.activeInHierarchy)
                    {
                        return go;
                    }
                    // Only the first inactive match is kept; it is returned when no active match
                    // exists, and null when nothing matches.
                    inactive = inactive ?? go;
                }
            }
            return inactive;
        }

        /// <summary>
        /// Every object is visited, inactive ones included, depth first: a parent comes before its
        /// children. Roots and children are pushed in reverse so they pop in their original order.
        /// </summary>
        private static IEnumerable<GameObject> All()
        {
            Stack<Transform> stack = new Stack<Transform>();
            List<GameObject> roots = new List<GameObject>(EngineLoop.RootObjects);
            for (int i = roots.Count - 1; i >= 0; i--)
            {
                stack.Push(roots[i].transform);
            }
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.childCount - 1; i >= 0; i--)
                {
                    stack.Push(t.GetChild(i));
                }
            }
        }

        /// <summary>
        /// The path is rebuilt from the root on every call by recursing up the parents, so its cost
        /// grows with the object's depth.
        /// </summary>
        private static string PathOf(GameObject go)
        {
            Transform parent = go.transform.parent;
            return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
        }

        /// <summary>The active objects under NAME (or all) that show a text or a picture or take a tap.</summary>
        public static string Show(string name)
        {
            StringBuilder sb = new StringBuilder();
            // An empty name shows the whole scene. A name that finds nothing also leaves top null,
            // so the whole scene is shown then too.
            GameObject top = name.Length > 0 ? FindObject(name) : null;
            sb.AppendLine("[" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "]");
            foreach (GameObject go in All())
            {
                // The trailing "/" in the prefix keeps a sibling such as "Seat10" out when top is
                // "Seat1".
                if (!go.activeInHierarchy || (top != null && go != top && !PathOf(go).StartsWith(PathOf(top) + "/", StringComparison.Ordinal)))
                {
                    continue;
                }
                string what = Describe(go);
                if (what != null)
                {
                    sb.AppendLine("  " + PathOf(go) + what);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Tags are added in a fixed order: image, button, toggle, input, dropdown, then text. An
        /// object with no tag returns null and is left out of Show.
        /// </summary>
        private static string Describe(GameObject go)
        {
            Text text = go.GetComponent<Text>();
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            InputField input = go.GetComponent<InputField>();
            Dropdown dropdown = go.GetComponent<Dropdown>();
            Image image = go.GetComponent<Image>();
            string what = "";
            // An Image without a sprite adds no tag, so a button made by SceneKit.Button shows
            // only ": [button]".
            if (image != null && image.sprite != null)
            {
                what += " [image " + image.sprite.name + "]";
            }
            if (button != null)
            {
                what += button.interactable ? " [button]" : " [button, not interactable]";
            }
            if (toggle != null)
            {
                what += toggle.isOn ? " [toggle on]" : " [toggle off]";
            }
            if (input != null)
            {
                what += " [input \"" + input.text + "\"]";
            }
            if (dropdown != null)
            {
                what += " [dropdown " + dropdown.value + "]";
            }
            // GetComponentInParent also checks the object itself. Text inside an InputField is
            // therefore skipped, because the input tag already shows it, and newlines are
            // flattened so each object stays on one line.
            if (text != null && !string.IsNullOrEmpty(text.text) && go.GetComponentInParent<InputField>() == null)
            {
                what += " \"" + text.text.Replace("\n", " ") + "\"";
            }
            return what.Length > 0 ? ":" + what : null;
        }
    }
}
