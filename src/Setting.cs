/*
 * Keeps the player's settings in static fields and saves each change to PlayerPrefs through the
 * property setters, some of which also apply the setting to the engine at once. InitCoroutine must
 * run once at start: on the first start it writes defaults, and on later starts it reads the
 * stored values back through the same setters. Awake keeps the first Setting object across scene
 * loads. SettingBox and SoundManager read and toggle these properties.
 */
using System.Collections;
using UnityEngine;
using Brilalia;

public class Setting : MonoBehaviour
{
    public static bool isVersionUpdateAndFirstPlay;
    private static bool _isMusic = true;
    private static bool _isSound = true;
    private static SystemLanguage _languageCode = SystemLanguage.English;
    private static bool _isFirstPlay;
    private static bool _isLowEnergy;
    private static bool _isNoSleep;
    private static bool _isPush;
    public static bool isInitialized;
    public static double startTime;

    public static bool isMusic
    {
        get { return _isMusic; }
        set
        {
            _isMusic = value;
            // Booleans are stored as the strings "1" and "0", and InitCoroutine treats anything
            // but "1", including a missing key, as false.
            if (value) PlayerPrefs.SetString("music", "1");
            else PlayerPrefs.SetString("music", "0");
        }
    }

    public static bool isSound
    {
        get { return _isSound; }
        set
        {
            _isSound = value;
            if (value) PlayerPrefs.SetString("sound", "1");
            else PlayerPrefs.SetString("sound", "0");
        }
    }

    public static SystemLanguage languageCode
    {
        get { return _languageCode; }
        set
        {
            _languageCode = value;
            // Language is stored as the integer value of the enum, not as a string flag.
            PlayerPrefs.SetInt("language", (int)value);
        }
    }

    public static bool isFirstPlay
    {
        get { return _isFirstPlay; }
        set
        {
            _isFirstPlay = value;
            if (value) PlayerPrefs.SetString("firstplay", "1");
            else PlayerPrefs.SetString("firstplay", "0");
        }
    }

    public static bool isLowEnergy
    {
        get { return _isLowEnergy; }
        set
        {
            _isLowEnergy = value;
            if (value)
            {
                PlayerPrefs.SetString("lowenergy", "1");
                // A target frame rate of 16 is what the low energy mode changes; turning the flag
                // off restores 60.
                Application.targetFrameRate = 16;
            }
            else
            {
                PlayerPrefs.SetString("lowenergy", "0");
                Application.targetFrameRate = 60;
            }
        }
    }

    public static bool isNoSleep
    {
        get { return _isNoSleep; }
        set
        {
            _isNoSleep = value;
            if (value)
            {
                PlayerPrefs.SetString("nosleep", "1");
                // NeverSleep keeps the screen on; turning the flag off hands sleep back to the
                // system setting.
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            }
            else
            {
                PlayerPrefs.SetString("nosleep", "0");
                Screen.sleepTimeout = SleepTimeout.SystemSetting;
            }
        }
    }

    public static bool isPush
    {
        get { return _isPush; }
        set
        {
            _isPush = value;
            if (value) PlayerPrefs.SetString("push", "1");
            else
            {
                // Turning push off also cancels every scheduled local notification, and turning it
                // back on does not restore them.
                RTLocalNotification.CancleAll();
                PlayerPrefs.SetString("push", "0");
            }
        }
    }

    /// <summary>
    /// Review state has no cached field and is stored as an int.
    /// </summary>
    public static bool isReviewed
    {
        set
        {
            if (value) PlayerPrefs.SetInt("review", 1);
            else PlayerPrefs.SetInt("review", 0);
        }
        get
        {
            // Reading while the key is missing also writes 0, so the first read creates the key.
            if (PlayerPrefs.HasKey("review") == false)
            {
                PlayerPrefs.SetInt("review", 0);
                return false;
            }
            else
            {
                if (PlayerPrefs.GetInt("review") == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
    }

    /// <summary>
    /// Runs once per run. The first start (no saved "version") writes the defaults; later starts
    /// read the stored values back through the setters, so their side effects run too.
    /// </summary>
    public static IEnumerator InitCoroutine()
    {
        // Later calls return at once and keep the values already in memory.
        if (isInitialized) yield break;

        if (!PlayerPrefs.HasKey("version"))
        {
            setDefaultSetting();
        }
        else
        {
            isMusic = PlayerPrefs.GetString("music") == "1";
            isSound = PlayerPrefs.GetString("sound") == "1";
            isFirstPlay = PlayerPrefs.GetString("firstplay") == "1";
            isLowEnergy = PlayerPrefs.GetString("lowenergy") == "1";
            isNoSleep = PlayerPrefs.GetString("nosleep") == "1";
            isPush = PlayerPrefs.GetString("push") == "1";
            // When no language was saved, the current field value is used, which is English unless
            // it was set earlier.
            languageCode = (SystemLanguage)PlayerPrefs.GetInt("language", (int)_languageCode);
        }

        isInitialized = true;
        yield return null;
    }

    private void Awake()
    {
        // Before InitCoroutine has finished, the object survives scene loads; after that, any
        // further Setting object is destroyed.
        if (isInitialized == false) DontDestroyOnLoad(gameObject);
        else Destroy(gameObject);
    }

    private static void setDefaultSetting()
    {
        // Writing "version" makes the next start take the read-back branch. Language is not set
        // here and keeps its field default.
        PlayerPrefs.SetString("version", "1.0.3");
        isMusic = true;
        isSound = true;
        isFirstPlay = true;
        isLowEnergy = false;
        isNoSleep = false;
        isPush = true;
    }
}
