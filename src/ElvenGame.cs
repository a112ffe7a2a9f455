/*
 * Runs a timing game in which a control slider sweeps from 0 to 1 and back. A touch scores only
 * while the slider lies strictly inside the scope range drawn by ScopeGauge, and a touch outside
 * it ends the game. Each hit adds a point, raises the multiplier gauge, narrows the scope around
 * 0.5, and locks scoring until the slider reaches its next end. One instance survives scene loads.
 * Play overwrites the scope range in the shared SettingElven, so Reset restores the range saved in
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ElvenGame : MonoBehaviour {

    public static ElvenGame instance = null;
    public SettingElven settingElven;


    public Image scoreGauge;
    public Image timeGauge;

    public ScopeGauge scopeGauge;
    public Slider controlSlider;

    public Animator scoreTextAnimator;
    public Animator multiTextAnimator;

    [Space]
    public GameObject buttonStart;
    public Text scoreText;
    public Text multiText;


    private int _currentScore;
    private float _gaugeValue;
    private int _multiValue;
    private float _controlValue;

    private bool isStartGame;
    /// <summary>
    /// Set by a hit and cleared at each end of the sweep, so only one point counts per pass.
    /// </summary>
    private bool isScoreLock;
    private float startMinValue;
    private float startMaxValue;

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

            scoreGauge.fillAmount = (value % 1.0f);

            // Fill and multiplier both come from the incoming value, so 1.25 fills a quarter of
            // scoreGauge and shows x2.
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
            _multiValue = value;

            multiText.text = "x" + _multiValue.ToString();

            // Fires on every assignment, including gauge changes that leave the multiplier
            // unchanged.
            multiTextAnimator.SetTrigger("boom");
        }
    }

    private float controlValue
    {
        get
        {
            return _controlValue;
        }
        set
        {
            _controlValue = value < 0 ? 0 : value;
            // Clamping to 0 and 1 lets the turn checks in sliderMoveCoroutine see exactly 0 or 1
            // at the ends.
            _controlValue = _controlValue > 1 ? 1 : _controlValue;  

            controlSlider.value = _controlValue;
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

        // The scope shrinks in settingElven during a game; Reset puts this starting range back.
        startMinValue = settingElven.minValue;
        startMaxValue = settingElven.maxValue;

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



    private void Reset()
    {
        StopAllCoroutines();

        currentScore = 0;
        multiValue = 1;
        gaugeValue = 0;
        controlValue = 0;
        settingElven.minValue = startMinValue;
        settingElven.maxValue = startMaxValue;

        buttonStart.SetActive(true);
        isStartGame = false;
        isScoreLock = false;
    }


    IEnumerator GameStartCoroutine()
    {

        //스코프 초기화
        scopeGauge.SetGaugeMinMax(settingElven.minValue, settingElven.maxValue);
        // Nothing times this mode; play continues until a touch falls outside the scope.
        StartCoroutine("sliderMoveCoroutine");
        
        yield return null;

    }

    public void DownTouchPanel()
    {

        if (isStartGame)
        {
            //스코프 내부에 터치했는지 확인
            checkScore();
        }
    }


    IEnumerator sliderMoveCoroutine()
    {
        // The slider starts moving rightward from the 0 that Reset set.
        bool isLeft = false;

        while (isStartGame)
        {

            if (!isLeft)
            {
                controlValue += Time.deltaTime * settingElven.controlSliderSpeedPerSec;
            }
            else
            {
                controlValue -= Time.deltaTime * settingElven.controlSliderSpeedPerSec;
            }

            //방향 전환
            if (!isLeft && controlValue >= 1.0f)
            {
                isScoreLock = false;
                isLeft = true;
            }
            else if (isLeft && controlValue <= 0f)
            {
                isScoreLock = false;
                isLeft = false;
            }


            yield return new WaitForEndOfFrame();                
        }
    }

    private void checkScore()
    {
        // IsInScope excludes the bounds, so a touch exactly on minValue or maxValue ends the game.
        if (scopeGauge.IsInScope(controlValue))
        {
            // A second touch inside the scope during the same pass neither scores nor ends the
            // game.
            if (!isScoreLock)
            {
                currentScore++;

                isScoreLock = true;

                float addValue = (multiValue == 1) ? settingElven.addScorePerSec : settingElven.addScorePerSec * Mathf.Pow(settingElven.downSizingScore, multiValue - 1);

                gaugeValue += addValue;

                scoreTextAnimator.SetTrigger("boom");


                // Worked step: a 0.3–0.7 range has size 0.4; with downSizingInScope 0.8 this
                // becomes 0.32, giving 0.34–0.66, recentred on 0.5 whatever the range's old
                // position.
                float curScopeSize = (settingElven.maxValue - settingElven.minValue);

                curScopeSize *= settingElven.downSizingInScope;

                // These values are written back into the shared settings component until Reset
                // restores the starting range.
                settingElven.minValue = 0.5f - curScopeSize / 2;
                settingElven.maxValue = 0.5f + curScopeSize / 2;


                scopeGauge.SetGaugeMinMax(settingElven.minValue, settingElven.maxValue);
            }                   
        }
        else
        {
            GameOver();
        }


    }

    private void GameOver()
    {
        isStartGame = false;
        buttonStart.SetActive(true);

        // Stops the slider; score and multiplier stay on screen until the next StartGame resets
        // them.
        StopAllCoroutines();
    }
}
