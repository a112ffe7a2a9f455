/*
 * Walks the title screen and its menus as a player would, one job per test. The jobs cover first
 * start, choosing and unlocking characters, the shop and settings, the review request, the back
 * key, saved data and the debug tools. Each test begins with Play.Start, presses buttons by name
 * through Play.Do, and then checks scene objects, player prefs, saved data and the console lines
 * in Play.Log. Tests that need a round go through Play.ToRound1, and a restart shows what survives
 * on disk.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleJobs
{
    [Fact]
    public void Job01_StartTitle()
    {
        Play.Start();
        Assert.True(Setting.isFirstPlay);
        // A first start stores version 1.0.3 and unlocks character 0 but not 1. It loads 540
        // character sprites, builds 30 select rows numbered up to "30." and plays the first-start
        // animation.
        Assert.Equal("1.0.3", PlayerPrefs.GetString("version"));
        Assert.True(Play.Data.characterDataDictionary[0].isUnLock);
        Assert.False(Play.Data.characterDataDictionary[1].isUnLock);
        Assert.Equal(4, SoundManager.instance.efxSources.Length);
        Assert.Equal(540, SpriteChart.instance.characterSprite.Count);
        Assert.Contains("[Ads] AdMob banner", Play.Log);
        Assert.Equal(30, CSelectBox.instance.scrollList.Count);
        Assert.Equal("30.", CSelectBox.instance.scrollList[29].numberText.text);
        Assert.Equal("first_start", TitleManager.instance.titleAnimator.currentState);

        // Finishing the logo animation fades in white and starts bgm0.
        Play.Do("titleLogo finishFirstStartAnimation");
        Assert.Equal("fade_in_white", TitleManager.instance.fadeAnimator.currentState);
        Assert.True(SoundManager.instance.bgmSource.isPlaying);
        Assert.Equal("bgm0", SoundManager.instance.bgmSource.clip.name);
    }

    [Fact]
    public void Job02_CharacterSelect()
    {
        Play.Start();
        DataManager data = Play.Data;
        // Character 2 has a score yet stays locked. Its row still shows 120, coloured green, while
        // unlocked row 0 with 80 stays white.
        data.characterDataDictionary[0].score = data.XORINT(80);
        data.characterDataDictionary[2].score = data.XORINT(120);
        Play.Do("CSelectBox OpenCSelectBox");
        var rows = CSelectBox.instance.scrollList;
        Assert.True(rows[0].stateUnLock.activeSelf);
        Assert.True(rows[2].stateLock.activeSelf);
        Assert.False(rows[2].stateUnLock.activeSelf);
        Assert.Equal("120", rows[2].scoreText.text);
        Assert.Equal(Color.green, rows[2].scoreText.color);
        Assert.Equal(Color.white, rows[0].scoreText.color);

        // Selecting row 2 marks it Yes and row 0 No. The choice carries into the next round as the
        // player's head index and monitor sprite.
        Play.Do("CSelectBox OnSelect 2", "CSelectBox btnCloseCSelectBox");
        Assert.True(rows[2].YesButton.gameObject.activeSelf);
        Assert.True(rows[0].NoButton.gameObject.activeSelf);
        Assert.Equal(2, data.selectCharacter);
        Assert.False(CSelectBox.instance.gameObject.activeSelf);

        Play.ToRound1();
        Assert.Equal(2, Play.Tune.userHeadIndex);
        Assert.Equal("uiset3_2", Play.Ui.userMonitorImage.sprite.name);
    }

    [Fact]
    public void Job03_UnlockByRewardVideo()
    {
        Play.Start();
        // The saved c value is read first so the unlock can be shown to rewrite it.
        string saved = PlayerPrefs.GetString("c");
        // A finished rewarded video unlocks row 5 and raises the unlock counter to 2.
        Play.Do("CSelectBox OpenCSelectBox", "CSelectBox OnAd 5");
        Assert.Contains("[Ads] Unity Ads video 'rewardedVideo' shown: Finished", Play.Log);
        Assert.True(CSelectBox.instance.scrollList[5].stateUnLock.activeSelf);
        Assert.True(Play.Data.characterDataDictionary[5].isUnLock);
        Assert.Equal(2, Play.Data.archivementData.UnlockCharacterCounter);
        Assert.NotEqual(saved, PlayerPrefs.GetString("c"));

        // With the first ad service not ready, the other service's reward video unlocks row 7 and
        // the counter reaches 3.
        AdsStandIn.unityAdsReady = false;
        Play.Do("CSelectBox OnAd 7");
        Assert.Contains("[Ads] AdMob reward video shown: watched to the end", Play.Log);
        Assert.True(Play.Data.characterDataDictionary[7].isUnLock);
        Assert.Equal(3, Play.Data.archivementData.UnlockCharacterCounter);
    }

    [Fact]
    public void Job04_ShopUnpaidReleasesTheLock()
    {
        Play.Start();
        ShopBox shop = TitleManager.instance.shopBox;
        // Until the store answers, about 0.1 s later, the stack stays locked and the loading
        // animation shows. A not-paid answer clears both and leaves the gold key unowned, with its
        // buy button still shown.
        Play.Do("TitleManager btnShopBox", "ShopBox btnBuyGoldKey");
        Assert.True(shop.gameObject.activeSelf);
        Assert.True(TitleManager.instance.uiStackLock);
        Assert.True(shop.loadingAnimator.gameObject.activeSelf);

        Play.Do("wait 0.1");
        Assert.Contains("[Store] purchase 'GoldKey': not paid", Play.Log);
        Assert.False(TitleManager.instance.uiStackLock);
        Assert.False(shop.loadingAnimator.gameObject.activeSelf);
        Assert.False(PurchaseManager.Purchaser.instance.isGoldKey);
        Assert.True(shop.goldKeyButton.activeSelf);
        Assert.False(shop.goldKeyPurchased.activeSelf);
    }

    [Fact]
    public void Job05_Settings()
    {
        Play.Start();
        SettingBox box = Play.Get<SettingBox>("Canvas/SettingBox");
        Play.Do("titleLogo finishFirstStartAnimation", "SettingBox SetActive true", "SettingBox OpenSettingBox");
        Assert.Equal("musicOn", box.musicButton.image.sprite.name);

        // Turning music off saves "0" under music, swaps the sprite and stops the music. A second
        // press starts it again.
        Play.Do("SettingBox btnMusic");
        Assert.False(Setting.isMusic);
        Assert.Equal("0", PlayerPrefs.GetString("music"));
        Assert.Equal("musicOff", box.musicButton.image.sprite.name);
        Assert.False(SoundManager.instance.bgmSource.isPlaying);
        Play.Do("SettingBox btnMusic");
        Assert.True(SoundManager.instance.bgmSource.isPlaying);

        Play.Do("SettingBox btnSound");
        Assert.Equal("0", PlayerPrefs.GetString("sound"));
        Assert.Equal("soundOff", box.soundButton.image.sprite.name);

        // The restore, leaderboard and achievement buttons each write a line to the log.
        Play.Do("SettingBox btnRestorePurchase", "SettingBox btnLeaderBoard", "SettingBox btnAchivement");
        Assert.Contains("[Store] restore: 0 purchase(s) restored", Play.Log);
        Assert.Contains("[GPGS] leaderboards:", Play.Log);
        Assert.Contains("[GPGS] achievements unlocked:", Play.Log);
    }

    [Fact]
    public void Job11_ReviewRequestAfterTheNinthGameOver()
    {
        Play.Start("yes");
        // At 8 game overs, losing at 25% makes the ninth. The rate dialog waits for the return to
        // the title, and a yes answer opens the store page without setting isReviewed.
        Play.Data.archivementData.gameoverCounter = 8;
        Play.ToRound1(1.25f);
        Play.Strike(8);
        Assert.DoesNotContain("[Dialog]", Play.Log);

        Play.Do("GameOverBox btnOnTitle", "wait 1");
        Assert.Contains("[Dialog] Rate app: Please rate us!! [Yes/no]", Play.Log);
        Assert.Contains("[Application] OpenURL market://details?id=", Play.Log);
        Assert.False(Setting.isReviewed);
    }

    [Fact]
    public void Job12_BackKeyAndExitBox()
    {
        Play.Start();
        Play.ToRound1();
        // Back during a round opens the exit box and pauses time. OK restores time scale 1 and
        // returns to Title.
        Play.Do("back");
        Assert.True(Play.Ui.exitBox.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Play.Do("ExitBox btnOkExitBox", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);

        // On the title screen back first closes the open character box. The next back opens the
        // exit box and the one after closes it, and OK there quits.
        Play.Do("CSelectBox OpenCSelectBox", "back");
        Assert.False(CSelectBox.instance.gameObject.activeSelf);
        ExitBox exit = TitleManager.instance.exitBox;
        Play.Do("back");
        Assert.True(exit.gameObject.activeSelf);
        Play.Do("back");
        Assert.False(exit.gameObject.activeSelf);
        Play.Do("back", "ExitBox btnOkExitBox");
        Assert.Contains("[Application] Quit", Play.Log);
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void Job15_SavedDataComesBack()
    {
        Play.Start();
        // One pass unlocks and selects character 4 by video, turns sound off and then loses a
        // round at 25%.
        Play.Do("CSelectBox OpenCSelectBox", "CSelectBox OnAd 4", "CSelectBox OnSelect 4", "CSelectBox btnCloseCSelectBox", "SettingBox btnSound");
        Play.ToRound1(1.25f);
        Play.Strike(8);

        Play.Restart();
        DataManager data = Play.Data;
        Assert.Equal(4, data.selectCharacter);
        Assert.True(data.characterDataDictionary[4].isUnLock);
        // The 25% loss is kept as character 4's score, with one game over and an unlock counter of
        // 2.
        Assert.Equal(25, Play.Score(4));
        Assert.Equal(1, data.archivementData.gameoverCounter);
        Assert.Equal(2, data.archivementData.UnlockCharacterCounter);
        Assert.False(Setting.isSound);
        Assert.False(Setting.isFirstPlay);
        Assert.True(CSelectBox.instance.scrollList[4].IsSelected);
    }

    [Fact]
    public void Job19_DebugPanel()
    {
        Play.Start();
        // The rate request opens a store page. Capturing writes screenshot.png into the run's data
        // folder and fills the preview, and share names that file.
        Play.Do("RTDebug btnRateRequest", "RTDebug btnCaptureToFile", "RTDebug btnCaptureToRawImage", "wait 0.1", "RTDebug btnShare");
        string file = Path.Combine(Engine.persistentDataPath, "screenshot.png");
        Assert.Contains("[Application] OpenURL market://details?id=", Play.Log);
        Assert.True(File.Exists(file));
        Assert.NotNull(RTShareManager.instance.previewImage.texture);
        Assert.Contains("[Share] sharing " + file, Play.Log);

        // testDebug4 posts to the server set through RTDebug.testServer in Play.Start.
        Play.Do("RTDebug testDebug4", "wait 0.1");
        Assert.Contains("[WWW] POST http://127.0.0.1/test.php", Play.Log);

        // The scene button goes from Title to Main, then from Main to TestScene, and titleScene
        // returns to Title.
        Play.Do("RTDebug btnSceneChangeBtn", "wait 1");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Play.Do("RTDebug btnSceneChangeBtn");
        Assert.Equal("TestScene", SceneManager.GetActiveScene().name);
        Play.Do("RTDebug titleScene", "wait 1");
        Assert.Equal("Title", SceneManager.GetActiveScene().name);

        // Resetting all data clears player prefs, version included.
        Play.Do("RTDebug btnDataAllReset");
        Assert.False(PlayerPrefs.HasKey("version"));
    }

    [Fact]
    public void Job20_DebugOverlays()
    {
        Play.Start();
        Play.Do("wait 1");
        // The FPS value sits in the rich text between the second > and the next <, and should be
        // near 30.
        string fps = Engine.guiLabels.Single(label => label.StartsWith("Canvas/FPSScript: "));
        Assert.InRange(float.Parse(fps.Split('>')[2].Split('<')[0], System.Globalization.CultureInfo.InvariantCulture), 29f, 31f);

        for (int i = 0; i < 40; ++i) Debug.Log("line " + i);
        string log = Play.Get<Text>("Canvas/DebugLog/log").text;
        Assert.StartsWith("\n [Log] : line 4\n", log);
        Assert.EndsWith("\n [Log] : line 39", log);
        Assert.Equal(36, log.Split("\n [").Length - 1);

        // After twenty exceptions the text still holds 36 lines.
        for (int i = 0; i < 20; ++i) Debug.LogException(new System.Exception("boom " + i));
        Assert.Equal(36, Play.Get<Text>("Canvas/DebugLog/log").text.Split('\n').Length - 1);
    }

    [Fact]
    public void Job21_AdTestButtons()
    {
        Play.Start();
        GameObject view = Play.Find("Canvas/adTestView");
        // The button is disabled first so the test can see that showing the view enables it again.
        Button button = view.GetComponentInChildren<Button>(true);
        button.interactable = false;
        // Showing the view destroys the banner and loads it again, which with the load at start
        // makes two loads.
        Play.Do("adTestActive btnShowAdTestViewButton");
        Assert.True(view.activeSelf);
        Assert.True(button.interactable);
        Assert.Contains("[Ads] AdMob banner destroyed", Play.Log);
        Assert.Equal(2, Play.Count("[Ads] AdMob banner 'ca-app-pub-3940256099942544/6300978111' loaded"));

        // Buying from the test view plays the rewarded video. A second press hides the view and
        // loads the banner a third time.
        Play.Do("adTest btnBuy", "adTestActive btnShowAdTestViewButton");
        Assert.Contains("[Ads] Unity Ads video 'rewardedVideo' shown: Finished", Play.Log);
        Assert.False(view.activeSelf);
        Assert.Equal(3, Play.Count("[Ads] AdMob banner 'ca-app-pub-3940256099942544/6300978111' loaded"));
    }
}
