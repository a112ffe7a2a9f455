/*
 * Sets up a run without a player: saved data goes into a PersistentData folder under the working
 * directory, the scene builders are registered and Title is loaded. Standard input is then read
 * one line at a time, and each line runs as a command until input ends or Engine.quitRequested is
 * set. Execute drops any '#' comment, echoes the command and passes its words to Run. Run handles
 * wait, back and show itself and sends anything else to Call, which finds a scene object by name
 * and invokes a public method on it or on one of its components by reflection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: builds the Title scene like the installed game, then runs the commands read from standard input.
/// </summary>
public class Program
{
    static void Main()
    {
        // The folder depends on where the program is started, so runs from different directories
        // keep separate saved data.
        Engine.persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
        RTDebug.testServer = "127.0.0.1";
        // Registration comes before the load so that the name "Title" has a builder by the time it
        // is loaded.
        Scenes.Register();
        SceneManager.LoadScene("Title");
        Engine.AfterCommand();

        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null) Execute(line);
    }

    /// <summary>
    /// Runs one command line as typed at the start (the tests type theirs through here too).
    /// </summary>
    public static void Execute(string line)
    {
        // Everything from the first '#' is dropped, so "wait 1 # settle" runs as "wait 1"; a '#'
        // can't appear inside an argument.
        int hash = line.IndexOf('#');
        string command = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
        // Blank and comment-only lines return here, before the echo and before
        // Engine.AfterCommand.
        if (command.Length == 0) return;
        Console.WriteLine("> " + command);
        try
        {
            // Runs of spaces and tabs count as one separator, and the trimmed command is
            // non-empty, so words[0] always exists.
            Run(command.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
        }
        catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
        {
            Console.WriteLine("? bad argument in " + command);
        }
        Engine.AfterCommand();
    }

    static void Run(string[] words)
    {
        // Each built-in command matches only with its exact word count, so "wait" without a number
        // falls through to Call and is looked up as an object name. For example, "wait 0.5" parses
        // with the invariant culture, whatever the machine's locale.
        if (words[0] == "wait" && words.Length == 2) Engine.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] == "back" && words.Length == 1) Engine.PressBack();
        else if (words[0] == "show" && words.Length == 1) Show();
        else Call(words);
    }

    public static void Show()
    {
        // ToList takes a snapshot, so the loop does not walk the live root collection while
        // ShowTree runs.
        foreach (GameObject root in Engine.sceneRoots.ToList()) ShowTree(root);
        foreach (string label in Engine.guiLabels) Console.WriteLine("gui " + label);
    }

    static void ShowTree(GameObject go)
    {
        // Returning before the child loop hides an inactive object's whole subtree, not just the
        // object itself.
        if (!go.activeSelf) return;
        List<string> shown = new List<string>();
        Text text = go.GetComponent<Text>();
        // Newlines are escaped so that each object stays on one output line.
        if (text != null) shown.Add("\"" + (text.text ?? "").Replace("\n", "\\n") + "\"");
        Image image = go.GetComponent<Image>();
        // A fill is printed only when it differs from 1, e.g. a fill of 0.25 shows as "image none
        // fill 0.25".
        if (image != null) shown.Add("image " + (image.sprite != null ? image.sprite.name : "none") + (image.fillAmount != 1 ? " fill " + Num(image.fillAmount) : ""));
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null) shown.Add("sprite " + (sprite.sprite != null ? sprite.sprite.name : "none"));
        Slider slider = go.GetComponent<Slider>();
        if (slider != null) shown.Add("slider " + Num(slider.value));
        RawImage raw = go.GetComponent<RawImage>();
        if (raw != null) shown.Add("raw " + (raw.texture != null ? raw.texture.width + "x" + raw.texture.height : "none"));
        Button button = go.GetComponent<Button>();
        // Interactable buttons add nothing; only disabled ones are reported.
        if (button != null && !button.interactable) shown.Add("button off");
        Animator animator = go.GetComponent<Animator>();
        if (animator != null && !string.IsNullOrEmpty(animator.currentState)) shown.Add("anim " + animator.currentState);
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio != null && audio.isPlaying) shown.Add("audio " + (audio.clip != null ? audio.clip.name : "none") + " playing");
        // An object with nothing to report prints no line, but its children are still visited.
        if (shown.Count > 0) Console.WriteLine(Engine.PathOf(go) + ": " + string.Join(", ", shown));
        for (int i = 0; i < go.transform.childCount; ++i) ShowTree(go.transform.GetChild(i).gameObject);
    }

    static string Num(float value)
    {
        // Fixed two decimals with the invariant culture: 0.333 prints "0.33" and 1 prints "1.00".
        return value.ToString("0.00", CultureInfo.InvariantCulture);
    }

    static GameObject Find(GameObject go, string name)
    {
        // Depth-first, parent before children, so when several objects share a name the first one
        // in that order is returned.
        if (go.name == name) return go;
        for (int i = 0; i < go.transform.childCount; ++i)
        {
            GameObject found = Find(go.transform.GetChild(i).gameObject, name);
            if (found != null) return found;
        }
        return null;
    }

    static void Call(string[] words)
    {
        // Roots are searched in order, and the first root that contains a match wins.
        GameObject go = Engine.sceneRoots.ToList().Select(root => Find(root, words[0])).FirstOrDefault(found => found != null);
        if (go == null)
        {
            Console.WriteLine("? unknown object " + words[0]);
            return;
        }
        // With no method word the name is empty, matches nothing and ends in the "no method"
        // message.
        string method = words.Length > 1 ? words[1] : "";
        // Methods are matched by name and parameter count only; argument words are not used to
        // choose between overloads.
        int count = Math.Max(words.Length - 2, 0);
        // The GameObject itself is tried first and then its components; only the first target with
        // a matching method is invoked.
        List<object> targets = new List<object> { go };
        targets.AddRange(go.GetComponents<Component>());
        foreach (object target in targets)
        {
            // Generic method definitions are skipped because they can't be invoked without type
            // arguments.
            MethodInfo info = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == method && !m.IsGenericMethodDefinition && m.GetParameters().Length == count);
            if (info == null) continue;
            // Each word is converted to its parameter's type, e.g. "3" to int or "true" to bool; a
            // failed conversion throws and is reported by Execute.
            object[] args = info.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            try
            {
                info.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown inside the invoked method is logged instead of rethrown, so
                // the run continues and Call still returns.
                Debug.LogException(e.InnerException);
            }
            return;
        }
        Console.WriteLine("? no method " + method + " on " + words[0]);
    }
}
