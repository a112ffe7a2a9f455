/*
 * Runs the character selection popup. LoadCharacter builds one CharacterScroll row per character a
 * single time, and OpenCSelectBox refreshes each row's lock state, decoded score and best-score
 * colour from DataManager before showing the panel. Rows call back into OnSelect and OnAd through
 * the static instance. While the popup is open it listens to AdManager's availability event and
 * the purchaser's product delegate, and it detaches both on close. A finished reward video unlocks
 * the row stored in adIndex, recounts unlocked characters for achievements and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Brilalia;

public class CSelectBox : RTPopup
{
    /// <summary>
    /// Singleton reference that rows use to reach OnSelect and OnAd; a second copy destroys itself
    /// in Awake.
    /// </summary>
    public static CSelectBox instance = null;

    public bool isInitialized;

    public GameObject panel;
    public CharacterScroll scroll;
    public RectTransform scrollGroup;

    /// <summary>
    /// Row i holds character i, so list indexes line up with DataManager's character dictionary
    /// keys.
    /// </summary>
    public List<CharacterScroll> scrollList;

    public ScoreGroup scoreGroup;

    /// <summary>
    /// Last value pushed by AdManager's ChangeAdvertise event; OnAd shows nothing while it is
    /// false.
    /// </summary>
    private bool isAdPossible;
    /// <summary>
    /// Row that asked for a reward video, read later by HandleShowResult when the ad reports back.
    /// </summary>
    private int adIndex;

    private ShowOptions options = new ShowOptions();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            isInitialized = false;
            isAdPossible = false;
            scrollList = new List<CharacterScroll>(DataManager.TOTALCHARACTER);

            // The callback is bound once here, so every ad shown with these options reports to
            // HandleShowResult.
            options.resultCallback = HandleShowResult;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void LoadCharacter()
    {
        for (int i = 0; i < DataManager.TOTALCHARACTER; ++i)
        {
            CharacterScroll c = Instantiate(scroll, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity, scrollGroup.transform);
            // Rows are stacked 65 units apart downwards, so row 3 sits at y = -195.
            c.transform.localPosition = new Vector3(0.0f, -(65 * i), 0.0f);
            c.indexID = i;
            c.characterFaceImage.sprite = SpriteChart.instance.matchCharacterSprite[i];
            c.numberText.text = (i + 1).ToString() + ".";

            // The second row never shows an ad button, so that character cannot be unlocked by
            // video from this list.
            if (i == 1)
                c.AdButton.gameObject.SetActive(false);

            scrollList.Add(c);
        }

        // Marks the saved character as selected; this also writes selectCharacter back and saves.
        OnSelect(DataManager.instance.selectCharacter);

        // OpenCSelectBox does nothing until this flag is set, so LoadCharacter must run first.
        isInitialized = true;
    }

    public void OpenCSelectBox()
    {
        if (isInitialized)
        {
            int bestScore = DataManager.instance.bestScore;

            scoreGroup.ScoreGroupUpdate();

            for (int i = 0; i < scrollList.Count; ++i)
            {
                // With the silver key every row shows as unlocked, whatever the saved unlock flags
                // say.
                if (PurchaseManager.Purchaser.instance.isSilverKey)
                {
                    scrollList[i].UnLock(true);
                }
                else
                {
                    if (DataManager.instance.characterDataDictionary[i].isUnLock)
                        scrollList[i].UnLock(true);
                    else
                        scrollList[i].UnLock(false);
                }

                // Stored scores are XOR-masked, so they are decoded before display and comparison.
                int score = DataManager.instance.XORINT(DataManager.instance.characterDataDictionary[i].score);
                scrollList[i].scoreText.text = score.ToString();

                // The zero check stops every row turning green when no score has been set; ties
                // with the best score all turn green.
                if (bestScore != 0 && bestScore == score)
                    scrollList[i].IsBestScore = true;
                else
                    scrollList[i].IsBestScore = false;
            }

            panel.SetActive(true);

            // Handlers are added on every open and removed in btnCloseCSelectBox, so each open
            // must be matched by a close or handlers pile up.
            AdManager.instance.ChangeAdvertise += ChangeAdvertise;
            AdManager.instance.CheckAd();
            PurchaseManager.Purchaser.instance.buyProductDelegate += ChangePurchase;
        }
    }

    public void btnCloseCSelectBox()
    {
        SoundManager.instance.PlayClick();

        AdManager.instance.ChangeAdvertise -= ChangeAdvertise;
        PurchaseManager.Purchaser.instance.buyProductDelegate -= ChangePurchase;

        ClosePopup();
    }

    //광고 영상 관련 동작
    //---------------------------------
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    AdManager.instance.CheckAd();
                    // Updates the visible row and the saved flag together so the list and the data
                    // agree before the count below.
                    scrollList[adIndex].UnLock(true);
                    DataManager.instance.characterDataDictionary[adIndex].isUnLock = true;

                    {
                        // Counts unlocked characters across all of them, including the one just
                        // unlocked, for the achievement counter.
                        int cnt = 0;
                        for (int i = 0; i < DataManager.TOTALCHARACTER; i++)
                        {
                            if (DataManager.instance.characterDataDictionary[i].isUnLock == true)
                            {
                                cnt++;
                            }
                        }
                        DataManager.instance.archivementData.UnlockCharacterCounter = cnt;
                        RTGameCenter.instance.checkAchievement();
                    }
                    // Saves user, character and achievement data so the unlock survives a restart.
                    DataManager.instance.saveLocalFixed();
                    break;
                }
            case ShowResult.Skipped:
                {
                    break;
                }
            case ShowResult.Failed:
                {
                    break;
                }
        }
    }

    private void ChangeAdvertise(bool isPossible)
    {
        isAdPossible = isPossible;
    }

    private void ChangePurchase(string id, bool isSucess)
    {
        // Failed purchases leave the rows as they are.
        if (!isSucess)
            return;
        CheckPurchased();
    }

    private void CheckPurchased()
    {
        if (PurchaseManager.Purchaser.instance.isSilverKey)
        {
            // Starts at row 1; row 0 is the character the default data already unlocks.
            for (int i = 1; i < scrollList.Count; ++i)
            {
                scrollList[i].UnLock(true);
            }
        }
    }

    //---------------------------------

    public void OnSelect(int _index)
    {
        for (int i = 0; i < scrollList.Count; ++i)
        {
            // Exactly one row ends up selected; an index outside the list leaves every row
            // unselected.
            if (i == _index)
                scrollList[i].IsSelected = true;
            else
                scrollList[i].IsSelected = false;
        }

        // Setting this raises DataManager's ChangeCharacter event before the save.
        DataManager.instance.selectCharacter = _index;
        DataManager.instance.saveLocalFixed();
    }

    public void OnAd(int _index)
    {
        // Stored before the ad starts because the result arrives later through HandleShowResult.
        adIndex = _index;

        if (isAdPossible)
        {
            // Falls back to the AdMob reward video when the Unity Ads zone has nothing ready; both
            // paths use the same options and callback.
            if(Advertisement.IsReady(AdManager.instance.rewardVideoZoneId))
                Advertisement.Show(AdManager.instance.rewardVideoZoneId, options);
            else
                AdManager.instance.ShowAdmobRewardVideo(options);
        }
    }
}
