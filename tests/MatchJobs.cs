/*
 * Runs xUnit tests that play matches through the Play helper: each test calls Play.Start, reaches
 * round 1 with Play.ToRound1, then drives play with Strike, FixPower and Do commands (button
 * methods, "wait" seconds, animation names). After each step it reads the game's singletons, such
 * as GameManager.instance, NextMatchBox.instance and GameOverBox.instance, and the console log,
 * checking game mode, animator states, UI texts and sprites. The two tables map a face id to its
 * tier and a tier to the expected target box size.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchJobs
{
    /// <summary>
    /// Tier of each enemy face, indexed by face id; face 8, for example, is tier 3.
    /// </summary>
    static readonly int[] faceTier = { 0, 0, 1, 1, 2, 1, 2, 5, 3, 6, 4, 5, 5, 2, 3, 2, 6, 7, 7, 6, 4, 7, 5, 5, 4, 7, 3, 6, 1, 3 };
    /// <summary>
    /// Target box size per tier, indexed by tier minus 1, so tier 3 expects tierBoxSize[2] = 0.34;
    /// the first entry, 0.7, is the box width Job06 sees in round 1.
    /// </summary>
    static readonly float[] tierBoxSize = { 0.7f, 0.49f, 0.34f, 0.24f, 0.16f, 0.12f, 0.09f };

    static GameManager Game { get { return GameManager.instance; } }

    [Fact]
    public void Job06_PlayAMatch()
    {
        Play.Start();
        Play.ToRound1();
        // Seeded once round 1 is reached, so the random draws that follow repeat from run to run.
        Random.InitState(6);
        Assert.Equal(GameMode.kReady, Game.gameMode);
        Assert.Equal("round1", EffectManager.instance.roundAnimator.currentState);
        Assert.Equal("ROUND 1", Play.Ui.roundText.text);
        Assert.False(Play.Ui.controlGroup.activeSelf);

        Play.Strike(0.5f);
        TargetBox box = Play.Ui.targetBox;
        Assert.True(Play.Ui.controlGroup.activeSelf);
        Assert.InRange(Play.Ui.controlGauge.fillAmount, 0.4f, 0.6f);
        Assert.Equal(0.7f, box.maxSlider.value - box.minSlider.value, 3);
        float boxAt = box.minSlider.value;
        // After UpTouch and 0.2 s the box must have moved and the gauge dropped from the 0.4–0.6
        // band into 0.2–0.4.
        Play.Do("GameManager UpTouch", "wait 0.2");
        Assert.NotEqual(boxAt, box.minSlider.value);
        Assert.InRange(Play.Ui.controlGauge.fillAmount, 0.2f, 0.4f);

        Play.Strike(1.8f);
        Assert.Equal(GameMode.kAction, Game.gameMode);
        int power = Play.PowerShown();
        Assert.InRange(power, 50, 99);
        // The gauge shows power as a fraction: a shown power of 73 needs a fill of 0.73.
        Assert.Equal(power / 100f, Play.Ui.powGauge.fillAmount, 3);

        Play.Do("wait 7");
        Assert.Equal("ko", EffectManager.instance.koAnimator.currentState);
        Assert.Equal(power.ToString(), Play.Ui.scoreText.text);
        Assert.Equal(GameMode.kNextMatchSelect, Game.gameMode);
    }

    [Fact]
    public void Job07_Pills()
    {
        Play.Start();
        Play.ToRound1(1.75f);
        Play.Strike(14);
        // One pill after the first match; the next two matches bring the count to 5.
        Assert.Equal("1", Play.Ui.pillText.text);
        Play.FixPower(1.991f);
        for (int round = 2; round <= 3; ++round)
        {
            // The pill button stays disabled at the start of rounds 2 and 3 even while pills are
            // held.
            Assert.False(Play.Ui.pillButton.interactable);
            Play.Do("NextMatchBox btnSelect 0", "wait 3");
            Play.Strike(16);
        }
        Assert.Equal("5", Play.Ui.pillText.text);
        Assert.True(Play.Ui.pillButton.interactable);

        Play.FixPower(1);
        Play.Do("NextMatchBox btnSelect 0", "wait 3");
        Play.Strike(0.2f);
        // Using the pills spends them all, disables the button and leaves the shown power at 50 or
        // 51.
        Play.Do("UiManager btnPill", "wait 0.2");
        Assert.Equal(0, Game.pill);
        Assert.False(Play.Ui.pillButton.interactable);
        Assert.InRange(Play.PowerShown(), 50, 51);
    }

    [Fact]
    public void Job08_NextMatch()
    {
        Play.Start();
        Play.ToRound1(1.75f);
        Play.Strike(12);
        NextMatchBox next = NextMatchBox.instance;
        Assert.True(next.panel.activeSelf);
        int[] faces = { next.enemyID0, next.enemyID1, next.enemyID2 };
        Assert.Equal(3, faces.Distinct().Count());
        for (int slot = 0; slot < 3; ++slot)
        {
            int tier = faceTier[faces[slot]];
            Assert.Contains(tier, new[] { 2, 3, 4 });
            Assert.Equal("Tier " + tier, next.tierTexts[slot].text);
            // Each slot shows "Tier n" from faceTier and the sprite uiset3_<face id>; face 8 would
            // show "Tier 3" and uiset3_8.
            Assert.Equal("uiset3_" + faces[slot], next.faceImages[slot].sprite.name);
        }

        Play.Do("NextMatchBox btnSelect 1", "wait 3");
        Assert.False(next.panel.activeSelf);
        Assert.Equal(faces[1], Play.Tune.cpuHeadIndex);
        // Choosing slot 1 makes that face the CPU head and takes the box size from its tier: face
        // 8 at tier 3 expects 0.34.
        Assert.Equal(tierBoxSize[faceTier[faces[1]] - 1], Play.Tune.targetBoxSize);
        Assert.Equal(GameMode.kReady, Game.gameMode);
        Assert.Equal("round2", EffectManager.instance.roundAnimator.currentState);
        Assert.Equal("uiset3_" + faces[1], Play.Ui.cpuMonitorImage.sprite.name);
        Assert.Equal("ring2", Play.Ui.ringRenderer.sprite.name);
    }

    [Fact]
    public void Job09_GameOver()
    {
        Play.Start();
        // Stores 120 as character 2's score before play, so the box shows best 120 beside this
        // run's 25 and a total of 120 + 25 = 145.
        Play.Data.characterDataDictionary[2].score = Play.Data.XORINT(120);
        Play.ToRound1(1.25f);
        Play.Strike(8);
        GameOverBox box = GameOverBox.instance;
        Assert.Equal(GameMode.kGameOver, Game.gameMode);
        Assert.Equal("gameover_popup", box.gameOverAnimator.currentState);
        Assert.Equal("25", box.finalScoreText.text);
        Assert.Equal(25, Play.Score(0));
        Assert.Equal("120", box.scoreGroup.bestScoreText.text);
        Assert.Equal("145", box.scoreGroup.totalScoreText.text);
        Assert.Equal(1, Play.Data.archivementData.gameoverCounter);
        Assert.DoesNotContain("interstitial shown", Play.Log);

        Play.Do("GameOverBox btnReview", "GameOverBox btnLeaderBoard");
        Assert.Contains("[Application] OpenURL market://details?id=", Play.Log);
        // Split keeps the log after the first leaderboards line, so both board entries must be
        // printed after it.
        Assert.Contains("LEADERBOARD_ID_BEST_SCORE 25", Play.Log.Split("[GPGS] leaderboards: ")[1]);
        Assert.Contains("LEADERBOARD_ID_TOTAL_SCORE 145", Play.Log.Split("[GPGS] leaderboards: ")[1]);
        Play.Do("GameOverBox btnOnTitle", "wait 1");
        Assert.Equal("Title", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal("fade_in_white", TitleManager.instance.fadeAnimator.currentState);
    }

    [Fact]
    public void Job10_ScoresAndAchievementsReported()
    {
        Play.Start();
        Play.Do("CSelectBox OpenCSelectBox");
        // Calling OnAd for rows 2 to 15 in character select must unlock the all-stars achievement.
        for (int row = 2; row <= 15; ++row) Play.Do("CSelectBox OnAd " + row);
        Assert.Contains("[GPGS] achievement ACHIEVEMENT_ID_ALLSTARS_1 100%", Play.Log);

        Play.ToRound1(1.991f);
        Play.Strike(16);
        Assert.Contains("[GPGS] score 100 -> LEADERBOARD_ID_BEST_SCORE", Play.Log);
        Assert.Contains("[GPGS] score 100 -> LEADERBOARD_ID_TOTAL_SCORE", Play.Log);
        Assert.Contains("[GPGS] achievement ACHIEVEMENT_ID_FURYMAN_1 100%", Play.Log);
        Play.Do("NextMatchBox btnSelect 0", "wait 3");
        Play.Strike(16);
        Assert.Contains("[GPGS] score 200 -> LEADERBOARD_ID_BEST_SCORE", Play.Log);
        // The fury achievement must be counted once after two matches, so the second match does
        // not report it again.
        Assert.Equal(1, Play.Count("ACHIEVEMENT_ID_FURYMAN_1"));
    }

    [Fact]
    public void Job13_TipBoxOnFirstPlayOnly()
    {
        Play.Start();
        Play.ToRound1();
        // On first play the tip box is hidden on entering round 1, opens within 2 seconds and
        // clears the first-play flag.
        Assert.False(Play.Ui.tipBox.gameObject.activeSelf);
        Play.Do("wait 2");
        Assert.True(Play.Ui.tipBox.gameObject.activeSelf);
        Assert.Equal("tip2", Play.Ui.tipBox.tipAnimator.currentState);
        Assert.False(Setting.isFirstPlay);

        // Close the tip, go back, confirm exit and play round 1 again; the tip must stay hidden.
        Play.Do("TipBox btnCloseTipBox", "back", "ExitBox btnOkExitBox", "wait 1");
        Play.ToRound1();
        Play.Do("wait 4");
        Assert.False(Play.Ui.tipBox.gameObject.activeSelf);
    }

    [Fact]
    public void Job14_ScreenshotShare()
    {
        Play.Start();
        Play.ToRound1(1.25f);
        Play.Strike(8);
        string file = Path.Combine(Engine.persistentDataPath, "screenshot.png");
        // Game over alone writes the screenshot before Share is pressed; only its PNG signature is
        // checked.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(file).Take(4));
        Play.Do("GameOverBox btnShare");
        Assert.Contains("[Share] sharing " + file, Play.Log);
    }

    [Fact]
    public void Job22_PixelSnap()
    {
        Play.Start();
        Play.ToRound1();
        Transform sprite = Play.Find("pixelSnapSprite").transform;
        GameObject probe = new GameObject("probe");
        probe.AddComponent<SpriteRenderer>();
        probe.AddComponent<DrawProbe>().target = sprite;
        Play.Do("wait 0.1");
        // While drawn the sprite stands at the snapped (1, 0.5, 0); outside drawing it is back at
        // (1.03, 0.5, 0).
        Assert.Equal(new Vector3(1, 0.5f, 0), probe.GetComponent<DrawProbe>().seen);
        Assert.Equal(new Vector3(1.03f, 0.5f, 0), sprite.position);
    }

    [Fact]
    public void Job23_SceneryAndAnimationEvents()
    {
        Play.Start();
        Play.ToRound1();
        Transform background = Play.Find("background").transform;
        float y = background.position.y;
        Play.Do("wait 0.5");
        // The background must move within half a second and end with y between 0 and 1 three
        // seconds later.
        Assert.NotEqual(y, background.position.y);
        Play.Do("wait 3");
        Assert.InRange(background.position.y, 0f, 1f);

        Play.Do("user Idle_2", "cpu Grap_out_1");
        Assert.Equal("Cset1_12", Play.Find("CharacterManager/user/body").GetComponent<SpriteRenderer>().sprite.name);
        // The CPU head frame is 18 times the head index: head 2 gives Cset1_36.
        Assert.Equal("Cset1_" + Play.Tune.cpuHeadIndex * 18, Play.Find("CharacterManager/cpu/cpuHead").GetComponent<SpriteRenderer>().sprite.name);
    }
}

/// <summary>
/// Drawn after the pixel-snapped sprite: records where that sprite stands while it is drawn.
/// </summary>
public class DrawProbe : MonoBehaviour
{
    public Transform target;
    public Vector3 seen;

    /// <summary>
    /// Unity calls this for each camera about to draw the probe's SpriteRenderer, so the recorded
    /// position is the target's at draw time.
    /// </summary>
    void OnWillRenderObject()
    {
        seen = target.position;
    }
}
