/*
 * Pins down the round rules through the running game. It covers how RoundManager draws the next
 * opponent's tier from Unity's seeded generator, how a tier sets the in-game tuning and which face
 * a tier may still take. It also covers how starting power, the 50% line and round five decide a
 * round. Every test reaches round 1 through Play.ToRound1, and several hold power at powPre, so a
 * strike of fixed length gives a known result. In these cases the score equals the shown percent.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class RoundRules
{
    /// <summary>
    /// Reseeding first makes NextTier consume the same first draw that the test computes below, so
    /// the two can be compared seed by seed.
    /// </summary>
    static int Tier(int seed, int round)
    {
        Random.InitState(seed);
        return RoundManager.instance.NextTier(round);
    }

    [Fact]
    public void NextTier_WalksTheRoundsRowCumulatively_WithTheRowClamped()
    {
        Play.Start();
        Play.ToRound1();
        for (int seed = 1; seed <= 200; ++seed)
        {
            Random.InitState(seed);
            float draw = Random.Range(0, 1f);
            // Round 1 maps the draw to tier 2 up to 0.2, 3 up to 0.6 and 4 above; a draw of 0.45
            // gives 3. Round 4 gives 6 up to 0.2 and 7 above.
            Assert.Equal(draw <= 0.2f ? 2 : draw <= 0.6f ? 3 : 4, Tier(seed, 1));
            Assert.Equal(draw <= 0.2f ? 6 : 7, Tier(seed, 4));
            // Round 0 acts as round 1 and round 40 as round 14, so rounds past either end of the
            // table use its first or last row.
            Assert.Equal(Tier(seed, 1), Tier(seed, 0));
            Assert.Equal(Tier(seed, 14), Tier(seed, 40));
            Assert.InRange(Tier(seed, 5), 4, 7);
            Assert.InRange(Tier(seed, 9), 4, 7);
        }
    }

    [Fact]
    public void TierSettings_ShapeTheNextRoundsBox_AndUnknownTiersThrow()
    {
        Play.Start();
        Play.ToRound1();
        // Sets the next match to face 9 at tier 7. After the 3 s transition the round is 2 and
        // tier 7's tuning is in place.
        RoundManager.instance.PlayNextMatch(9, 7);
        Play.Do("wait 3");
        Assert.Equal(2, GameManager.instance.round);
        Assert.Equal(9, Play.Tune.cpuHeadIndex);
        Assert.Equal(0.6f, Play.Tune.targetBoxItv);
        Assert.Equal(0.65f, Play.Tune.targetBoxNextSpdMin);
        Assert.Equal(1.1f, Play.Tune.targetBoxNextSpdMax);
        Assert.Equal(0.09f, Play.Tune.targetBoxSize);
        Play.Do("GameManager DownTouch");
        // The bars are sized from the box; the sliders clamp at the edges the box moves to.
        Assert.Equal(180f * 0.09f - 2, Play.Ui.targetBox.horizonBar1.rectTransform.sizeDelta.x, 3);

        // Tiers 0 and 8 both throw, bounding the settings table on either side.
        Assert.Throws<IndexOutOfRangeException>(() => RoundManager.instance.UpdateIngameSetting(0));
        Assert.Throws<IndexOutOfRangeException>(() => RoundManager.instance.UpdateIngameSetting(8));
    }

    [Fact]
    public void FaceIndexWithTier_SkipsFacesOnOffer_AndThrowsWhenNoneIsLeft()
    {
        Play.Start();
        Play.ToRound1();
        NextMatchBox offer = NextMatchBox.instance;
        // With faces 2, 3 and 5 on offer, tier 1 gives face 28 for all twenty seeds.
        offer.enemyID0 = 2;
        offer.enemyID1 = 3;
        offer.enemyID2 = 5;
        for (int seed = 1; seed <= 20; ++seed)
        {
            Random.InitState(seed);
            Assert.Equal(28, RoundManager.instance.faceIndexWithTier(1));
        }
        // Offering faces 0 and 1 as well leaves tier 0 no face, and the pick throws.
        offer.enemyID0 = 0;
        offer.enemyID1 = 1;
        Assert.Throws<ArgumentOutOfRangeException>(() => RoundManager.instance.faceIndexWithTier(0));
    }

    /// <summary>
    /// The shown percent is powPre − 1 rounded up to a whole percent. 1.421 gives 0.421, which
    /// shows 43% and fills the gauge to 0.43. 0.5 shows 0% with an empty gauge.
    /// </summary>
    [Theory]
    [InlineData(0.5f, "0%", 0f)]
    [InlineData(1.421f, "43%", 0.43f)]
    public void PowPre_StartsTheRound_RoundedUpToAWholePercent(float powPre, string shown, float fill)
    {
        Play.Start();
        Play.ToRound1(powPre);
        Assert.Equal(shown, Play.Ui.powLevelText.text);
        Assert.Equal(fill, Play.Ui.powGauge.fillAmount, 4);
    }

    [Fact]
    public void FullPower_KnocksOut_StrikingAs150()
    {
        Play.Start();
        // 1.991 rounds up to 100%. A full-power strike plays the cutscene, and after 13 s the jump
        // sounds have played, a KO is counted, the score is 100, 2 pills are given and the
        // next-match panel opens.
        Play.ToRound1(1.991f);
        Assert.Equal("100%", Play.Ui.powLevelText.text);
        Play.Strike(2.5f);
        Assert.Equal("cutscene", EffectManager.instance.cutSceneAnimator.currentState);
        Play.Do("wait 13");
        SoundManager sound = SoundManager.instance;
        Assert.Contains(sound.efxSources, source => source.clip == sound.jump100);
        Assert.Contains(sound.crowdSources, source => source.clip == sound.crowdJump);
        Assert.Equal("backflash", EffectManager.instance.backFlashAnimator.currentState);
        Assert.Equal(100, GameManager.instance.score);
        Assert.Equal(2, GameManager.instance.pill);
        Assert.Equal(1, Play.Data.archivementData.KoCounter);
        Assert.True(NextMatchBox.instance.panel.activeSelf);
    }

    /// <summary>
    /// 1.5 is exactly 50% and wins one pill. 1.489 rounds up to only 49% and ends the game, so 50%
    /// is the lowest winning power.
    /// </summary>
    [Theory]
    [InlineData(1.5f, 50, GameMode.kNextMatchSelect, 1)]
    [InlineData(1.489f, 49, GameMode.kGameOver, 0)]
    public void FiftyPercent_IsTheWinLine(float powPre, int score, GameMode after, int pills)
    {
        Play.Start();
        Play.ToRound1(powPre);
        Play.Strike(12);
        Assert.Equal(score, GameManager.instance.score);
        Assert.Equal(after, GameManager.instance.gameMode);
        Assert.Equal(pills, GameManager.instance.pill);
    }

    [Fact]
    public void RoundFiveWin_EndsTheGame()
    {
        Play.Start();
        Play.ToRound1(1.75f);
        // Each of the first four rounds is won at 75%, then btnSelect 2 and the 3 s transition
        // lead to the next.
        for (int round = 1; round < 5; ++round)
        {
            Play.Strike(12);
            Assert.Equal(GameMode.kNextMatchSelect, GameManager.instance.gameMode);
            Play.Do("NextMatchBox btnSelect 2", "wait 3");
        }
        Assert.Equal("ROUND 5", Play.Ui.roundText.text);
        // Winning round five ends the game instead of offering another match: 5 × 75 = 375 points
        // and five pills.
        Play.Strike(12);
        Assert.Equal(GameMode.kGameOver, GameManager.instance.gameMode);
        Assert.False(NextMatchBox.instance.panel.activeSelf);
        Assert.Equal("375", GameOverBox.instance.finalScoreText.text);
        Assert.Equal(5, GameManager.instance.pill);
    }

    [Fact]
    public void BoxAndScopeBounds_AreStrict()
    {
        Play.Start();
        Play.ToRound1();
        TargetBox box = Play.Ui.targetBox;
        // In this state a box of size 0.5 has edges 0.25 and 0.75, and IsInBox counts both edges
        // as outside.
        box.SetBoxSize(0.5f);
        Assert.False(box.IsInBox(0.25f));
        Assert.False(box.IsInBox(0.75f));
        Assert.True(box.IsInBox(0.2501f));
        Assert.True(box.IsInBox(0.7499f));

        Play.Load("TestScene");
        ScopeGauge scope = ElvenGame.instance.scopeGauge;
        // The scope gauge uses the same strict bounds: 0.3 and 0.7 themselves are outside.
        scope.SetGaugeMinMax(0.3f, 0.7f);
        Assert.False(scope.IsInScope(0.3f));
        Assert.False(scope.IsInScope(0.7f));
        Assert.True(scope.IsInScope(0.3001f));
        Assert.True(scope.IsInScope(0.6999f));
    }
}
