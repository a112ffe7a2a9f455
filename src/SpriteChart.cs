/*
 * Loads three sprite sets from Resources once and keeps them in lists on one object that survives
 * scene loads. InitCoroutine fills the lists and then sets isInitialized, so later calls do
 * nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteChart : MonoBehaviour
{
    public static SpriteChart instance = null;
    public bool isInitialized;

    public List<Sprite> characterSprite;
    public List<Sprite> cutSceneSprite;
    public List<Sprite> matchCharacterSprite;


    private void Awake()
    {
        if (instance == null)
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
        if (isInitialized) yield break;

        // These numbers are starting capacities only; each list takes however many sprites the
        // path holds.
        characterSprite = new List<Sprite>(540);
        LoadSprite(characterSprite, "Cset1");
        cutSceneSprite = new List<Sprite>(30);
        LoadSprite(cutSceneSprite, "CutScene");
        matchCharacterSprite = new List<Sprite>(30);
        LoadSprite(matchCharacterSprite, "uiset3");
        isInitialized = true;
        yield return null;
    }

    #region Util
    void LoadSprite(List<Sprite> destSprite, string resourceName)
    {
        // Every sprite found at the named Resources path is appended in the order LoadAll returns
        // them.
        Sprite[] loadSprite = Resources.LoadAll<Sprite>(resourceName);

        string[] strArray = new string[loadSprite.Length];

        for (int i = 0; i < strArray.Length; i++)
        {
            strArray[i] = loadSprite[i].name;
            destSprite.Add(loadSprite[i]);
        }
    }
    #endregion Util
}
