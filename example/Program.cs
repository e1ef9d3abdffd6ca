// The start: does the engine's part for the scripts. It loads the splash, steps frames and reads
// typed commands from standard input, one per line, each followed by frames (see README).
// Arguments: the download server's address and the data folder of PlayerPrefs and the cache.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Drives the viewer from a text script: each input line is one command, and most commands are
    /// followed by a fixed number of frames so their effects appear before the next line.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Frames stepped after start-up and after every command except wait, show and an unknown
        /// command, which return before the step.
        /// </summary>
        const int FramesAfterCommand = 3;

        public static int Main(string[] args)
        {
            if (args.Length > 0) Assets.ObteNixConfiguration.DOWNLOAD_LOCATION = args[0];
            Levels.Register();
            // Level 0, the splash registered by Levels.Register, loads first. The data folder is
            // the second argument when given, otherwise Host.DataFolder.
            Host.Start(args.Length > 1 ? args[1] : Host.DataFolder, 0);
            Host.Step(FramesAfterCommand);
            string line;
            // QuitRequested is checked before each read, so a command that asks to quit ends the
            // loop without consuming another line; end of input also ends it.
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                // Blank lines and lines whose first character is # are skipped without an echo; a
                // # after leading spaces does not mark a comment.
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                Run(line.Trim());
            }
            return 0;
        }

        /// <summary>Runs one typed command, then steps frames.</summary>
        public static void Run(string line)
        {
            // The line is split on single spaces, and rest keeps everything after the first space,
            // inner spaces included. For "type RIF 12 5", words[1] is RIF and rest is "RIF 12 5".
            string[] words = line.Split(' ');
            string rest = words.Length > 1 ? line.Substring(line.IndexOf(' ') + 1) : string.Empty;
            switch (words[0])
            {
                // Invokes the first Button on the named object or its children directly, with no
                // pointer event.
                case "click": Host.Guard(() => Find(rest).GetComponentInChildren<Button>().onClick.Invoke()); break;
                case "press":
                    Host.Guard(() =>
                    {
                        // Invokes every entry whatever its event type, iterating over a copy of
                        // the list so that callbacks which change the triggers do not disturb the
                        // loop.
                        foreach (EventTrigger.Entry entry in Find(rest).GetComponentInChildren<EventTrigger>().delegates.ToList()) entry.callback.Invoke(new BaseEventData());
                    });
                    break;
                case "type":
                    // text is rest minus the field name and one space, so "type RIF 12 5" gives
                    // "12 5"; with nothing after the name it is empty.
                    string fieldName = words[1], text = words.Length > 2 ? rest.Substring(fieldName.Length + 1) : string.Empty;
                    Host.Guard(() => Type(Find(fieldName), text));
                    break;
                // With no argument, argument is null and Call looks for a parameterless method;
                // otherwise it takes everything after the method name.
                case "call": Host.Guard(() => Call(words[1], words.Length > 2 ? rest.Substring(words[1].Length + 1) : null)); break;
                case "tap": Host.Tap(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0)); break;
                case "release": Host.Release(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0)); break;
                // The word must be a KeyCode member name such as Escape; this Enum.Parse overload
                // is case-sensitive.
                case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
                case "wait":
                    // Frames go at the player's pace here, so that work outside the frames (a mail
                    // being sent) can finish.
                    Host.Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture), true);
                    return;
                // show prints without stepping, so it reports the state the previous command left.
                case "show": Show(rest); return;
                default: Console.WriteLine("Unknown command: " + words[0]); return;
            }
            Host.Step(FramesAfterCommand);
        }

        static GameObject Find(string name)
        {
            // Host.FindAny can return null here; a missing name becomes an ArgumentException that
            // carries the name.
            return Host.FindAny(name) ?? throw new ArgumentException("No object named " + name);
        }

        /// <summary>Enters a value into a control: an InputField's text, a Slider's value or a Toggle's state.</summary>
        static void Type(GameObject control, string text)
        {
            // Components are checked in the order Slider, Toggle, InputField. Numbers use the
            // invariant culture, so "0.5" parses the same everywhere, and bool.Parse accepts true
            // or false in any letter case.
            if (control.GetComponent<Slider>() != null) control.GetComponent<Slider>().value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
            else if (control.GetComponent<Toggle>() != null) control.GetComponent<Toggle>().isOn = bool.Parse(text);
            else control.GetComponent<InputField>().text = text;
        }

        /// <summary>Calls a method of a script in the scene, as a button wired in the editor does.</summary>
        static void Call(string target, string argument)
        {
            // The target has the form Type.Method, e.g. GUIScript.SetRightPanelToDefaults:
            // parts[0] names the script type and parts[1] the method.
            string[] parts = target.Split('.');
            Type type = Host.FindType(parts[0]);
            Component component = Host.FindAnyComponent(type) ?? throw new ArgumentException("No " + parts[0] + " in the scene");
            // Methods are matched only by name and by a parameter count of 0 or 1, public or not.
            // Among overloads with the same count, the first that GetMethods returns is used; with
            // no match First throws.
            MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == parts[1] && m.GetParameters().Length == (argument == null ? 0 : 1));
            object[] values = new object[0];
            if (argument != null)
            {
                Type parameter = method.GetParameters()[0].ParameterType;
                object value;
                // The single argument is converted by parameter type: a GameObject is found by
                // name, a component is taken from the named object, and anything else goes through
                // Convert.ChangeType, so "3" becomes an int and "0.5" a float.
                if (parameter == typeof(GameObject)) value = Find(argument);
                else if (typeof(Component).IsAssignableFrom(parameter)) value = Find(argument).GetComponent(parameter);
                else value = Convert.ChangeType(argument, parameter, System.Globalization.CultureInfo.InvariantCulture);
                values = new[] { value };
            }
            object result = method.Invoke(component, values);
            // A non-null return value is printed; void methods yield null and print nothing.
            if (result != null) Console.WriteLine(result);
        }

        /// <summary>Prints an object's active state, text, active children, place, material and where the main camera sees it.</summary>
        static void Show(string name)
        {
            GameObject go = Host.FindAny(name);
            if (go == null) { Console.WriteLine(name + ": not in the scene"); return; }
            // A Text takes precedence over an InputField, and an object with neither shows no
            // text.
            string text = go.GetComponent<Text>() != null ? go.GetComponent<Text>().text : go.GetComponent<InputField>() != null ? go.GetComponent<InputField>().text : null;
            // activeSelf true with activeInHierarchy false means some parent is off, e.g. a field
            // inside a hidden panel.
            Console.WriteLine(name + ": " + (go.activeSelf ? "active" : "inactive") + (go.activeSelf && !go.activeInHierarchy ? " (under an inactive parent)" : string.Empty) + (text != null ? ", text \"" + text + "\"" : string.Empty));
            // Lists only direct children that are themselves active.
            string children = string.Join(", ", go.transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.name));
            if (children.Length > 0) Console.WriteLine("  children: " + children);
            // World pose is printed only for non-UI objects; RectTransforms are skipped.
            if (!(go.transform is RectTransform))
                Console.WriteLine("  at " + go.transform.position + ", turned " + go.transform.rotation.eulerAngles + ", scale " + go.transform.localScale);
            if (go.GetComponent<Renderer>() != null)
            {
                Material material = go.GetComponent<Renderer>().material;
                Console.WriteLine("  material: texture " + (material.mainTexture != null ? material.mainTexture.name : "none") + ", colour " + material.color +
                    ", tiling " + material.mainTextureScale + ", offset " + material.mainTextureOffset);
            }
            // Camera.main is the enabled camera tagged MainCamera. The rounded screen point has
            // the form the tap command takes, for objects with a Collider such as the room walls.
            if (go.GetComponent<Collider>() != null && Camera.main != null)
            {
                Vector3 point = Camera.main.WorldToScreenPoint(go.transform.position);
                Console.WriteLine("  seen at " + point.x.ToString("0") + " " + point.y.ToString("0"));
            }
        }
    }
}
