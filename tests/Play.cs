/*
 * Sets up a fresh game for each test and offers shortcuts into it. Start gives every run its own
 * data folder under the temp path, clears player prefs and sets English. Open then redirects
 * console input and output, loads the Title scene and runs the engine for one second. Restart
 * keeps saved data, so a test can save, restart and read the data back. Do passes command lines to
 * Program.Execute in order, while Log, Count, Find and Get read the captured console and the
 * scene. Parallel tests are switched off for the assembly since every helper works on shared
 * static state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does and drives it with the example's commands.
/// </summary>
static class Play
{
    /// <summary>
    /// Holds the console text since the last Start or Restart. Open replaces it, so Log and Count
    /// see only the current run.
    /// </summary>
    public static StringWriter output;

    public static void Start(string answers = "")
    {
        // Deletes the previous run's folder only when its path contains game-tests, so a folder
        // outside the test area is left alone.
        if (Directory.Exists(Engine.persistentDataPath) && Engine.persistentDataPath.Contains("game-tests")) Directory.Delete(Engine.persistentDataPath, true);
        // A new GUID per run keeps one test's saved files out of the next test.
        Engine.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Engine.persistentDataPath);
        RTDebug.testServer = "127.0.0.1";
        Engine.Reset();
        Setting.languageCode = SystemLanguage.English;
        PlayerPrefs.DeleteAll();
        Open(answers);
    }

    public static void Restart(string answers = "")
    {
        Engine.Reset(keepSavedData: true);
        Open(answers);
    }

    static void Open(string answers)
    {
        Setting.isInitialized = false;
        output = new StringWriter();
        Console.SetOut(output);
        // answers becomes the console input for this run; the default empty string gives no input.
        Console.SetIn(new StringReader(answers));
        Scenes.Register();
        SceneManager.LoadScene("Title");
        Engine.AfterCommand();
        Engine.RunSeconds(1);
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.AfterCommand();
        Engine.RunSeconds(0.1f);
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Program.Execute(line);
    }

    public static string Log { get { return output.ToString(); } }

    public static int Count(string text)
    {
        // Splitting on text yields one more piece than there are matches. For example, "a x b x"
        // split on "x" gives 3 pieces, so the count is 2.
        return Log.Split(text).Length - 1;
    }

    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // The first path segment names a scene root, and First throws if no root has that name.
        GameObject root = Engine.sceneRoots.First(go => go.name == names[0]);
        // The remaining segments go to Transform.Find as one path: "Canvas/ShopBox" takes root
        // Canvas, then child ShopBox. A missing child makes .gameObject throw on null.
        return names.Length == 1 ? root : root.transform.Find(string.Join("/", names.Skip(1))).gameObject;
    }

    public static T Get<T>(string path) where T : Component
    {
        return Find(path).GetComponent<T>();
    }

    public static SettingInGame Tune { get { return GameManager.instance.settingInGame; } }

    public static UiManager Ui { get { return UiManager.instance; } }

    public static DataManager Data { get { return DataManager.instance; } }

    // Title start button, then the intro until the round-1 sign.
    public static void ToRound1()
    {
        Do("TitleManager btnStart", "wait 6");
    }

    // The same with a fixed power, set before the first round's reset applies powPre.
    public static void ToRound1(float powPre)
    {
        Do("TitleManager btnStart");
        FixPower(powPre);
        Do("wait 6");
    }

    // Power stays where powPre puts it: no gain outside or inside the box.
    public static void FixPower(float powPre)
    {
        Tune.powPre = powPre;
        Tune.powAuto = 0;
        Tune.powSpd = 0;
    }

    public static void Strike(float seconds)
    {
        // The invariant culture writes 2.5 as "2.5" rather than "2,5" on any machine locale, so
        // the wait command parses.
        Do("GameManager DownTouch", "wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    public static int PowerShown()
    {
        // Drops the trailing %, so "43%" parses to 43.
        return int.Parse(Ui.powLevelText.text.TrimEnd('%'));
    }

    public static int Score(int character)
    {
        // Scores are kept in the form XORINT produces, and the tests both write and read them
        // through XORINT.
        return Data.XORINT(Data.characterDataDictionary[character].score);
    }
}
