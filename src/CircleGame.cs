/*
 * Runs a timed tapping game in which circles spawn at random points inside a configured rectangle.
 * Each circle reported through GetScore adds a point and raises a gauge that drains every frame.
 * One instance survives scene loads. StartGame resets state, then GameStartCoroutine empties the
 * time bar over totalTime while makeCircleCoroutine spawns a circle every makeInterval seconds.
 * The gauge's whole part sets the multiplier and its fraction fills baseGauge, and each score's
 * gain shrinks geometrically as the multiplier climbs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class CircleGame : MonoBehaviour
{

    /// <summary>
    /// Circle reads settings and reports scores through this static; Awake keeps the first instance
    /// and destroys later copies.
    /// </summary>
    public static CircleGame instance = null;
    public SettingCircle settingCircle;

    public Image baseGauge;
    public Image timeGauge;

    public Animator scoreTextAnimator;
    public Animator multiTextAnimator;

    private float currentTime;


    public Transform circleTransform;
    public Circle circle;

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

            // Uses the incoming value, so 2.4 fills 0.4 of baseGauge and sets the multiplier to
            // x3.
            baseGauge.fillAmount = (value % 1.0f);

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

    public void StartGame()
    {
        Reset();

        buttonStart.SetActive(false);

        isStartGame = true;
        StartCoroutine("GameStartCoroutine");
    }

    private void makeCircle()
    {
        // Parented to circleTransform, so the random position set below is local to it.
        GameObject o = Instantiate(circle, circleTransform.position, Quaternion.identity, circleTransform).gameObject;

        Transform t = o.transform;

        
      
        t.localPosition = new Vector3(Random.Range(settingCircle.rtRect.minVector.x, settingCircle.rtRect.maxVector.x),
            Random.Range(settingCircle.rtRect.minVector.y, settingCircle.rtRect.maxVector.y),
            0);

    }

    private void Reset()
    {
        // Stops any running timer and spawner, so calling StartGame during a game restarts it
        // instead of running two timers.
        StopAllCoroutines();

        currentScore = 0;
        multiValue = 1;
        gaugeValue = 0;

        buttonStart.SetActive(true);
        isStartGame = false;
    }


    IEnumerator GameStartCoroutine()
    {
        currentTime = 0;
        StartCoroutine("makeCircleCoroutine");

        while (currentTime < settingCircle.totalTime)
        {
            currentTime += Time.deltaTime;

            // Empties from 1 to 0; with totalTime 30, the fill is 0.5 after 15 seconds.
            timeGauge.fillAmount = 1.0f - currentTime / settingCircle.totalTime;

            gaugeValue -= settingCircle.removeScorePerSec * Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        // Clearing the flag lets the spawner exit after its current wait; circles already on
        // screen stay until their lifetime ends but no longer score.
        isStartGame = false;

        buttonStart.SetActive(true);

    }

    IEnumerator makeCircleCoroutine()
    {
        while (isStartGame)
        {
            yield return new WaitForSeconds(settingCircle.makeInterval);

            // Checked again because the game may end during the wait.
            if (isStartGame) makeCircle();
        }
    }
    public void GetScore()
    {
        if (isStartGame)
        {
            currentScore++;

            // With addScorePerSec 0.5 and downSizingScore 0.5, x3 adds 0.5 × 0.5² = 0.125, while
            // x1 adds the full 0.5.
            float addValue = (multiValue == 1) ? settingCircle.addScorePerSec : settingCircle.addScorePerSec * Mathf.Pow(settingCircle.downSizingScore, multiValue -1);

            gaugeValue += addValue;

            scoreTextAnimator.SetTrigger("boom");
        }
    }
    
    
}
