/*
 * Drives three mini-games in the test scene through Play. Each test starts the engine, loads
 * TestScene and issues text commands with Play.Do, then reads the game's singleton UI fields to
 * check taps, timers, gauges and score. Play.Start must come first because it resets the engine
 * and the saved data. Play.Load must come before the game's instance is read.
 */
using UnityEngine;
using Xunit;

public class MiniGameJobs
{
    [Fact]
    public void Job16_FastTaps()
    {
        Play.Start();
        Play.Load("TestScene");
        FastGame game = FastGame.instance;
        // Three taps right after start give a score of 3 and a multiplier of x3. One second later
        // the multiplier has fallen to x2.
        Play.Do("FastGame StartFast", "FastGame DownTouchPanel", "FastGame DownTouchPanel", "FastGame DownTouchPanel");
        Assert.False(game.buttonStart.activeSelf);
        Assert.Equal("3", game.scoreText.text);
        Assert.Equal("x3", game.multiText.text);

        Play.Do("wait 1");
        Assert.Equal("x2", game.multiText.text);
        Assert.InRange(game.baseGauge.fillAmount, 0.65f, 0.75f);
        Assert.InRange(game.timeGauge.fillAmount, 0.85f, 0.95f);

        // After 10.1 s in total the round is over. The start button is back, and a further tap
        // leaves the score at 3.
        Play.Do("wait 9.1", "FastGame DownTouchPanel");
        Assert.True(game.buttonStart.activeSelf);
        Assert.Equal("3", game.scoreText.text);
    }

    [Fact]
    public void Job17_Circles()
    {
        Play.Start();
        Play.Load("TestScene");
        CircleGame game = CircleGame.instance;
        // Waiting 0.55 s lets the first circle spawn. Its position lies within ±200 by ±300, and
        // its countdown text starts between 1.8 and 2.
        Play.Do("CircleGame StartGame", "wait 0.55");
        Assert.Equal(1, game.circleTransform.childCount);
        GameObject circle = game.circleTransform.GetChild(0).gameObject;
        Vector3 at = circle.transform.localPosition;
        Assert.InRange(at.x, -200f, 200f);
        Assert.InRange(at.y, -300f, 300f);
        Assert.InRange(float.Parse(circle.GetComponent<Circle>().timeText.text), 1.8f, 2f);

        Play.Do("Circle(Clone) btnDown");
        // Unity's overloaded == reports a destroyed object as null, so this checks that tapping
        // the circle destroyed it.
        Assert.True(circle == null);
        Assert.Equal("1", game.scoreText.text);

        // The next circle still exists 1.7 s after it is picked up and is gone 0.4 s later.
        // Letting it expire leaves the score unchanged.
        Play.Do("wait 0.6");
        GameObject next = game.circleTransform.GetChild(0).gameObject;
        Play.Do("wait 1.7");
        Assert.False(next == null);
        Play.Do("wait 0.4");
        Assert.True(next == null);
        Assert.Equal("1", game.scoreText.text);
    }

    [Fact]
    public void Job18_Scope()
    {
        Play.Start();
        Play.Load("TestScene");
        ElvenGame game = ElvenGame.instance;
        Play.Do("ElvenGame StartGame", "wait 0.5", "ElvenGame DownTouchPanel");
        Assert.Equal("1", game.scoreText.text);
        // The first tap after 0.5 s scores and narrows the scope to 0.34–0.66, compared to three
        // decimal places.
        Assert.Equal(0.34f, game.scopeGauge.minSlider.value, 3);
        Assert.Equal(0.66f, game.scopeGauge.maxSlider.value, 3);

        // A second tap straight away neither scores nor ends the game. A tap after a further 0.35
        // s ends it with the score still 1.
        Play.Do("ElvenGame DownTouchPanel");
        Assert.Equal("1", game.scoreText.text);
        Assert.False(game.buttonStart.activeSelf);

        Play.Do("wait 0.35", "ElvenGame DownTouchPanel");
        Assert.True(game.buttonStart.activeSelf);
        Assert.Equal("1", game.scoreText.text);

        // Starting again puts the scope back at 0.3–0.7.
        Play.Do("ElvenGame StartGame");
        Assert.Equal(0.3f, game.scopeGauge.minSlider.value, 3);
        Assert.Equal(0.7f, game.scopeGauge.maxSlider.value, 3);
    }
}
