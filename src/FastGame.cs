/*
 * Runs a timed tapping game: each touch on the panel adds a point and raises a gauge, the gauge
 * drains every frame, and the time bar empties over totalTime. The gauge's whole part sets the
 * multiplier and its fraction fills baseGauge, and higher multipliers add geometrically smaller
 * amounts. One instance survives scene loads; StartFast resets state and starts the timer
 * coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FastGame : MonoBehaviour {

    public static FastGame instance = null;
    public SettingFast settingFast;


    public Image baseGauge;
    public Image timeGauge;

    public Animator scoreTextAnimator;
    public Animator multiTextAnimator;

    private float currentTime;

    [Space]
    public GameObject buttonStart;
    public Text scoreText;
    public Text multiText;


    private int _currentScore;
    private float _gaugeValue;
    private int _multiValue;

    private bool isStartGame;
    private int currentScore
    {
        get
        {
            return _currentScore;
        }
        set
        {
            _currentScore = value;

            scoreText.text = _currentScore.ToString();

        }
    }

    private float gaugeValue
    {
        get
        {
            return _gaugeValue;
        }
        set
        {
            _gaugeValue = value <= 0 ? 0 : value;

            baseGauge.fillAmount = (value % 1.0f);

            // For example, 2.7 fills 0.7 of baseGauge and shows x3; once the gauge drains below 1,
            // the multiplier returns to x1.
            multiValue = (int)value + 1;
        }
    }

    private int multiValue
    {
        get
        {
            return _multiValue;
        }
        set
        {
            // The gauge drains every frame, so the trigger fires only when the multiplier changes.
            bool isChanged = _multiValue != value;
            _multiValue = value;

            multiText.text = "x" + _multiValue.ToString();

            if (isChanged) multiTextAnimator.SetTrigger("boom");
        }
    }



    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);

        StartCoroutine(InitCoroutine());
    }

    IEnumerator InitCoroutine()
    {
        Reset();

        yield return null;
    }


    public void StartFast()
    {
        Reset();

        buttonStart.SetActive(false);

        isStartGame = true;
        StartCoroutine("FastGameStartCoroutine");
    }


 

    private void Reset()
    {
        // Stopping any running timer first means StartFast during a game restarts it rather than
        // running two timers.
        StopAllCoroutines();

        currentScore = 0;
        multiValue = 1;
        gaugeValue = 0;

        buttonStart.SetActive(true);
        isStartGame = false;
    }


    IEnumerator FastGameStartCoroutine()
    {

        currentTime = 0;
        while (currentTime < settingFast.totalTime)
        {
            currentTime += Time.deltaTime;

            timeGauge.fillAmount = 1.0f - currentTime / settingFast.totalTime;

            // The drain is per second, and a value below zero is stored as 0.
            gaugeValue -= settingFast.removeValuePerSec * Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        // Once time runs out, DownTouchPanel ignores touches until the next StartFast.
        isStartGame = false;

        buttonStart.SetActive(true);

    }

    public void DownTouchPanel()
    {
        if (isStartGame)
        {
            currentScore++;

            // With addValue 0.4 and downSizing 0.5, a tap at x2 adds 0.2 and a tap at x3 adds 0.1.
            float addValue = (multiValue == 1) ? settingFast.addValue : settingFast.addValue * Mathf.Pow(settingFast.downSizing, multiValue - 1);

            gaugeValue += addValue;

            scoreTextAnimator.SetTrigger("boom");
        }
    }
}
