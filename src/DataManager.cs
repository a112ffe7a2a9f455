/*
 * Holds the persistent game data in a singleton that survives scene loads: user data, a dictionary
 * of per-character data keyed 0 to TOTALCHARACTER − 1, and achievement data. InitCoroutine either
 * writes defaults on first play or reads the saved copies. Each part is stored in PlayerPrefs
 * under its own one-letter key as a BinaryFormatter stream encoded in Base64. Scores and the
 * selected character are kept XOR-masked through XORINT, so reads and writes through the
 * properties go through it, and callers that touch the raw fields must decode them the same way.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using Brilalia;

public class DataManager : MonoBehaviour {

    public static DataManager instance = null;

    public delegate void changeCharacterAction();
    /// <summary>
    /// Raised by the selectCharacter setter whenever it is assigned, even to the same value.
    /// </summary>
    public event changeCharacterAction ChangeCharacter;
    public bool isInitialized;

    /// <summary>
    /// Sets the number of dictionary entries, list rows and loop bounds used across the select
    /// screen.
    /// </summary>
    public const int TOTALCHARACTER = 30;

    // Data
    //--------------------------------------------------
    public UserData userData;
    public Dictionary<int, CharacterData> characterDataDictionary;
    public ArchivementData archivementData;
    //--------------------------------------------------

    // File
    //--------------------------------------------------
    private BinaryFormatter binaryFormatter = new BinaryFormatter();
    /// <summary>
    /// Replaced with a fresh stream before most saves so earlier contents are not carried into the
    /// new string.
    /// </summary>
    private MemoryStream memoryStream = new MemoryStream();
    //--------------------------------------------------

    public int bestScore
    {
        get
        {
            // Starts at zero, so the result is 0 when every character's score is zero.
            int maxScore = 0;
            for (int i = 0; i < TOTALCHARACTER; ++i)
            {
                int score = XORINT(characterDataDictionary[i].score);
                if (score > maxScore)
                {
                    maxScore = score;
                }
            }
            return maxScore;
        }
        set
        {
            // Writes to the character indexed by the user's head setting, not to whichever
            // character holds the maximum.
            characterDataDictionary[GameManager.instance.settingInGame.userHeadIndex].score = XORINT(value);
        }
    }
    public int totalScore
    {
        // Sum of every character's decoded score.
        get
        {
            int totalScore = 0;
            for (int i = 0; i < TOTALCHARACTER; ++i)
            {
                totalScore += XORINT(characterDataDictionary[i].score);
            }
            return totalScore;
        }
    }

    public int selectCharacter
    {
        // Decoded on read; the stored field holds the masked value.
        get { return XORINT(userData.selectCharacter); }
        set {
            userData.selectCharacter = XORINT(value);

            if(ChangeCharacter != null)
            {
                ChangeCharacter();
            }
        }
    }

    public void CheckBestScore(int score)
    {
        // Only a new high for the current character updates its score and the best-score
        // leaderboard; the total leaderboard is checked either way.
        if(XORINT(characterDataDictionary[GameManager.instance.settingInGame.userHeadIndex].score) < score)
        {
            bestScore = score;
            RTGameCenter.instance.checkLeaderBoardBestScore(score);
        }
        RTGameCenter.instance.checkleaderBoardTotalScore();
    }

    void Awake()
    {
        // The first instance keeps itself; later copies are destroyed and return before
        // DontDestroyOnLoad.
        if(instance == null)
        {
            instance = this;
            isInitialized = false;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    public IEnumerator InitCoroutine()
    {
        // Repeated calls do nothing, so data loaded once is not overwritten.
        if(isInitialized)
        {
            yield break;
        }

        // First play writes fresh defaults to PlayerPrefs; later runs read the three saved keys.
        if(Setting.isFirstPlay)
        {
            setDefault();
        }
        else
        {
            loadUserData();
        }

        isInitialized = true;

        yield return null;
    }

    private void setDefault()
    {
        binaryFormatter = new BinaryFormatter();
        setDefaultLocal();
        setDefaultCharacter();
        setDefaultAchivement();
    }

    private void setDefaultLocal()
    {
        userData = new UserData(XORINT(0));

        binaryFormatter.Serialize(memoryStream, userData);
        // The saved string is the Base64 of the stream's whole buffer.
        PlayerPrefs.SetString("u", System.Convert.ToBase64String(memoryStream.GetBuffer()));
    }

    private void setDefaultCharacter()
    {
        characterDataDictionary = new Dictionary<int, CharacterData>(TOTALCHARACTER);

        // Character 0 starts unlocked and all others locked, each with a masked score of zero.
        characterDataDictionary.Add(0, new CharacterData(true, XORINT(0)));

        for (int i = 1; i < TOTALCHARACTER; ++i)
        {
            characterDataDictionary.Add(i, new CharacterData(false, XORINT(0)));
        }

        memoryStream = new MemoryStream();
        binaryFormatter.Serialize(memoryStream, characterDataDictionary);
        PlayerPrefs.SetString("c", System.Convert.ToBase64String(memoryStream.GetBuffer()));
    }

    private void setDefaultAchivement()
    {
        archivementData = new ArchivementData();
        memoryStream = new MemoryStream();
        binaryFormatter.Serialize(memoryStream, archivementData);
        PlayerPrefs.SetString("a", System.Convert.ToBase64String(memoryStream.GetBuffer()));
    }

    private void loadUserData()
    {
        string dataString;

        dataString = PlayerPrefs.GetString("u");
        // A missing key leaves the field as it was, so the matching data is not replaced.
        if (!string.IsNullOrEmpty(dataString))
        {
            memoryStream = new MemoryStream(System.Convert.FromBase64String(dataString));
            userData = (UserData)binaryFormatter.Deserialize(memoryStream);
        }

        dataString = PlayerPrefs.GetString("c");
        if (!string.IsNullOrEmpty(dataString))
        {
            memoryStream = new MemoryStream(System.Convert.FromBase64String(dataString));
            characterDataDictionary = (Dictionary<int, CharacterData>)binaryFormatter.Deserialize(memoryStream);
        }

        dataString = PlayerPrefs.GetString("a");
        if (!string.IsNullOrEmpty(dataString))
        {
            memoryStream = new MemoryStream(System.Convert.FromBase64String(dataString));
            archivementData = (ArchivementData)binaryFormatter.Deserialize(memoryStream);
        }
    }



    /// <summary>
    /// Rewrites all three keys in one call; the select screen calls it after every choice and
    /// unlock.
    /// </summary>
    public void saveLocalFixed()
    {
        saveLocalUserData();
        saveLocalCharacterData();
        saveLocalArchivementData();
    }

    public void saveLocalUserData()
    {
        memoryStream = new MemoryStream();
        binaryFormatter.Serialize(memoryStream, userData);
        PlayerPrefs.SetString("u", System.Convert.ToBase64String(memoryStream.GetBuffer()));
    }

    public void saveLocalCharacterData()
    {
        memoryStream = new MemoryStream();
        binaryFormatter.Serialize(memoryStream, characterDataDictionary);
        PlayerPrefs.SetString("c", System.Convert.ToBase64String(memoryStream.GetBuffer()));
    }

    public void saveLocalArchivementData()
    {
        memoryStream = new MemoryStream();
        binaryFormatter.Serialize(memoryStream, archivementData);
        PlayerPrefs.SetString("a", System.Convert.ToBase64String(memoryStream.GetBuffer()));
    }



    public int XORINT(int _x)
    {
        // XOR with a fixed constant, so applying it twice gives back the original value, for
        // example XORINT(XORINT(5)) is 5.
        return _x ^ 1234567890;
    }
}
