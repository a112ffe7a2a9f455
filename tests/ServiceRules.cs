/*
 * Checks the game's services as they run after Play.Start. These include saving and reloading
 * player data, settings kept in player prefs, the sound manager's rotation of audio sources, when
 * game-over ads and the review prompt appear, and how the shop reacts to store answers.
 * Persistence tests change data, save with saveLocalFixed and call Play.Restart, which keeps saved
 * data, then read the values back. Ads, dialogs and store results are checked by counting the
 * expected lines in Play.Log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ServiceRules
{
    [Fact]
    public void DataManager_SaveLoadRoundTrip_BestAndTotalOverCharacters()
    {
        Play.Start();
        Setting.isFirstPlay = false;
        DataManager data = Play.Data;
        // Scores go in through XORINT. Over 30, 300 and 120 the best is 300 and the total is 450.
        data.characterDataDictionary[0].score = data.XORINT(30);
        data.characterDataDictionary[4].score = data.XORINT(300);
        data.characterDataDictionary[9].score = data.XORINT(120);
        data.characterDataDictionary[4].isUnLock = true;
        data.archivementData.KoCounter = 7;
        data.selectCharacter = 9;
        data.saveLocalFixed();

        Play.Restart();
        data = Play.Data;
        Assert.Equal(300, data.bestScore);
        Assert.Equal(450, data.totalScore);
        Assert.True(data.characterDataDictionary[4].isUnLock);
        // Character 9 is selected but was never unlocked, and reloading keeps it locked.
        Assert.False(data.characterDataDictionary[9].isUnLock);
        Assert.Equal(7, data.archivementData.KoCounter);
        Assert.Equal(9, data.selectCharacter);

        Play.Do("CSelectBox OpenCSelectBox");
        Assert.Equal("300", CSelectBox.instance.scoreGroup.bestScoreText.text);
        Assert.Equal("450", CSelectBox.instance.scoreGroup.totalScoreText.text);
    }

    [Fact]
    public void Setting_FirstStartWritesDefaults_ASavedOneIsReadBack()
    {
        Play.Start();
        // A first start writes "1" under firstplay and push and runs at 60 frames per second.
        Assert.Equal("1", PlayerPrefs.GetString("firstplay"));
        Assert.Equal("1", PlayerPrefs.GetString("push"));
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);

        // These values take effect at the next start: music is off, low energy drops to 16 fps,
        // nosleep keeps the screen on and the language becomes Korean. Sound has no key and stays
        // on.
        PlayerPrefs.SetString("music", "0");
        PlayerPrefs.SetString("firstplay", "0");
        PlayerPrefs.SetString("lowenergy", "1");
        PlayerPrefs.SetString("nosleep", "1");
        PlayerPrefs.SetInt("language", (int)SystemLanguage.Korean);
        Play.Restart();
        Assert.False(Setting.isMusic);
        Assert.True(Setting.isSound);
        Assert.False(Setting.isFirstPlay);
        Assert.Equal(16, Application.targetFrameRate);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(SystemLanguage.Korean, Setting.languageCode);
        // With music off, finishing the title animation leaves the background music silent.
        Play.Do("titleLogo finishFirstStartAnimation");
        Assert.False(SoundManager.instance.bgmSource.isPlaying);
    }

    [Fact]
    public void SoundManager_RoundRobinsEffects_AndKeepsCrowdSlot0ForTheBase()
    {
        Play.Start();
        SoundManager s = SoundManager.instance;
        // The four effect sources are used in turn, so the fifth clip, vs, replaces the first,
        // jump70.
        foreach (AudioClip clip in new[] { s.jump70, s.jump100, s.hitWin, s.hitLose, s.vs }) s.PlaySingle(clip);
        Assert.Equal(new[] { s.vs, s.jump100, s.hitWin, s.hitLose }, s.efxSources.Select(source => source.clip));

        s.PlayCrowdBase();
        // Slot 0 keeps the looping base. The crowd clips rotate through slots 1 to 3, so the
        // fourth clip, crowdKOLose2, lands back in slot 1.
        foreach (AudioClip clip in new[] { s.crowdKOWin1, s.crowdKOWin2, s.crowdKOLose1, s.crowdKOLose2 }) s.PlayCrowdSingle(clip);
        Assert.Equal(new[] { s.crowdBase, s.crowdKOLose2, s.crowdKOWin2, s.crowdKOLose1 }, s.crowdSources.Select(source => source.clip));
        Assert.True(s.crowdSources[0].loop && s.crowdSources[0].isPlaying);

        // With sound and music both off, neither the effect nor the crowd clip reaches a source.
        Setting.isSound = false;
        Setting.isMusic = false;
        s.PlaySingle(s.powUp);
        s.PlayCrowdSingle(s.crowdJump);
        Assert.DoesNotContain(s.powUp, s.efxSources.Select(source => source.clip));
        Assert.DoesNotContain(s.crowdJump, s.crowdSources.Select(source => source.clip));
    }

    /// <summary>
    /// A 25% strike loses and raises the counter by one. Starting counters of 0, 1 and 3 give no
    /// ad, the video and the interstitial. A key owner at 3 gets none.
    /// </summary>
    [Theory]
    [InlineData(0, null, null)]
    [InlineData(1, null, "[Ads] Unity Ads video 'video' shown")]
    [InlineData(3, null, "[Ads] AdMob interstitial shown")]
    [InlineData(3, "SilverKey", null)]
    public void GameOverAds_EverySecondInTurn_NoneForKeyOwners(int gameOvers, string key, string ad)
    {
        Play.Start();
        if (key != null)
        {
            // Buying the key first, with purchases approved, makes this run a key owner.
            StoreStandIn.approvePurchases = true;
            Play.Do("TitleManager btnShopBox", "ShopBox btnBuy" + key, "wait 0.1", "ShopBox btnCloseShop");
        }
        Play.Data.archivementData.gameoverCounter = gameOvers;
        Play.ToRound1(1.25f);
        Play.Strike(8);
        Assert.Equal(gameOvers + 1, Play.Data.archivementData.gameoverCounter);
        foreach (string shown in new[] { "[Ads] Unity Ads video 'video' shown", "[Ads] AdMob interstitial shown" })
            Assert.Equal(shown == ad ? 1 : 0, Play.Count(shown));
    }

    [Fact]
    public void ReviewPrompt_OnlyAtExactlyNine_NeverAfterNo()
    {
        Play.Start();
        Setting.isFirstPlay = false;
        Play.Data.archivementData.gameoverCounter = 10;
        Play.Data.saveLocalFixed();
        // A counter of 10 at start gives no prompt. A counter of 9 gives one prompt, and answering
        // no still marks the app reviewed without opening a page.
        Play.Restart("no");
        Assert.DoesNotContain("[Dialog]", Play.Log);

        Play.Data.archivementData.gameoverCounter = 9;
        Play.Data.saveLocalFixed();
        Play.Restart("no");
        Assert.Equal(1, Play.Count("[Dialog] Rate app"));
        Assert.True(Setting.isReviewed);
        Assert.DoesNotContain("OpenURL", Play.Log);

        // Once reviewed, the next start shows no prompt even when the answer would be yes.
        Play.Restart("yes");
        Assert.DoesNotContain("[Dialog]", Play.Log);
    }

    [Fact]
    public void ShopInMain_LoadingLockIgnoresBack_UntilTheStoreAnswers()
    {
        Play.Start();
        Play.ToRound1();
        GameObject shop = Play.Find("Canvas/ShopBox");
        Play.Do("ShopBox OpenShop", "ShopBox btnBuyHotSale");
        // The purchase locks the UI stack, so back leaves the shop open while the store is busy.
        // The not-paid answer releases the lock, and the next back closes the shop without opening
        // the exit box.
        Assert.True(Play.Ui.uiStackLock);
        Play.Do("back");
        Assert.True(shop.activeSelf);
        Assert.Contains("[Store] purchase 'HotSale': not paid", Play.Log);
        Assert.False(Play.Ui.uiStackLock);

        Play.Do("back");
        Assert.False(shop.activeSelf);
        Assert.False(Play.Ui.exitBox.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("SilverKey")]
    [InlineData("GoldKey")]
    [InlineData("HotSale")]
    public void ApprovedPurchase_OwnsItsKeys_AndSwapsTheShopsButtons(string product)
    {
        Play.Start();
        StoreStandIn.approvePurchases = true;
        ShopBox shop = TitleManager.instance.shopBox;
        Play.Do("TitleManager btnShopBox", "ShopBox btnBuy" + product, "wait 0.1");
        // SilverKey grants only silver, GoldKey only gold, and HotSale both; the shop swaps each
        // owned key's button for its purchased mark.
        bool silver = product != "GoldKey";
        bool gold = product != "SilverKey";
        Assert.Contains("[Store] purchase '" + product + "': paid", Play.Log);
        Assert.False(TitleManager.instance.uiStackLock);
        Assert.Equal(silver, PurchaseManager.Purchaser.instance.isSilverKey);
        Assert.Equal(gold, PurchaseManager.Purchaser.instance.isGoldKey);
        Assert.Equal(!silver, shop.silverKeyButton.activeSelf);
        Assert.Equal(silver, shop.silverKeyPurchased.activeSelf);
        Assert.Equal(!gold, shop.goldKeyButton.activeSelf);
        Assert.Equal(gold, shop.goldKeyPurchased.activeSelf);
        Assert.Equal(silver && gold, shop.hotSalePurchased.activeSelf);
        // Gold sets the unlock counter to 30 and logs the all-stars achievement.
        Assert.Equal(gold ? 30 : 0, Play.Data.archivementData.UnlockCharacterCounter);
        Assert.Equal(gold, Play.Log.Contains("ACHIEVEMENT_ID_ALLSTARS_2"));

        // Every character row shows as unlocked exactly when silver is owned.
        Play.Do("CSelectBox OpenCSelectBox");
        Assert.Equal(silver, CSelectBox.instance.scrollList.All(row => row.stateUnLock.activeSelf));
    }
}
