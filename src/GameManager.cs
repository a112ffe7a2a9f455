/*
 * Runs the whole match as a state machine driven by the gameMode setter. Assigning a GameMode
 * updates the UI and effects and starts that phase's coroutine, and each coroutine ends by
 * assigning the next mode: load resources, reset, intro on the first game, ready, gauge control,
 * action, and then next match or game over. Touch input runs coroutines that move the control
 * gauge; while the gauge sits inside the target box, power rises faster. The power level reached
 * decides the score and pills won and whether the match goes on. The single instance survives
 * scene loads and reruns manager initialisation on every load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing.Security;
using UnityStandardAssets.CrossPlatformInput;
using Brilalia;
using TheNextFlow.UnityPlugins;

public class GameManager : MonoBehaviour {
    #region #GameManager : 메니져 프로퍼티
    /// <summary>
    /// Shared instance reached as GameManager.instance by the other managers and boxes.
    /// </summary>
    public static GameManager instance = null;

    public SettingInGame settingInGame;

    //temp
    private float currentTime;
    private bool isFirstGame;
    /// <summary>
    /// Remembers whether the last gauge check was inside the target box, so the enter and leave
    /// effects fire once per crossing instead of every frame.
    /// </summary>
    private bool beforeGrap_in;
    /// <summary>
    /// Set when power reaches 1 during gauge control, which ends that phase early.
    /// </summary>
    private bool isPerfectGauge;

    public bool isIngameToTitle;

    //PillEvent
    public delegate void ChangePillAction();
    public event ChangePillAction ChangePill;

    private int _pill;
    public const int PILLNEED = 5;
    public const int PILLDEFAULTWIN = 1;
    public const int PILLPERFECTWIN = 2;
    public int pill {
        // The value is kept in the form returned by XORINT and passed through XORINT again on
        // read, so _pill never holds the plain count; score and round use the same scheme.
        get { return DataManager.instance.XORINT(_pill); }
        set {
            _pill = DataManager.instance.XORINT(value);
            if (ChangePill != null)
            {
                ChangePill();
            }
        }
    }

    //ScoreEvent
    public delegate void ChangeScoreAction();
    public event ChangeScoreAction ChangeScore;

    private int _score;
    public int score {
        get { return DataManager.instance.XORINT(_score); }
        set {
            _score = DataManager.instance.XORINT(value);
            // CheckBestScore gets the plain value, and it is called on every assignment, including
            // the reset to 0 at the intro.
            DataManager.instance.CheckBestScore(value);
            if (ChangeScore != null) {
                ChangeScore();
            }
        }
    }

    public delegate void ChangeRoundAction();
    public event ChangeRoundAction ChangeRound;

    private int _round;
    public int round {
        get { return DataManager.instance.XORINT(_round); }
        set {
            _round = DataManager.instance.XORINT(value);
            if (ChangeRound != null) {
                ChangeRound();
            }
        }
    }

    private GameMode _gameMode;
    public GameMode gameMode {
        get { return _gameMode; }
        set {
            // The mode is stored before the switch runs, so a coroutine started here that reads
            // gameMode sees the new phase.
            _gameMode = value;

            switch (_gameMode) {
                case GameMode.kLoadResource:
                    StartCoroutine("LoadResourceCoroutine");
                    break;
                case GameMode.kReset:
                    // The powValue setter clamps this into 0..1 and also refreshes the gauge and
                    // percentage text.
                    powValue = settingInGame.powPre - 1;
                    controlGaugeValue = 0;
                    beforeGrap_in = false;
                    isPerfectGauge = false;

                    EffectManager.instance.StopAllEffect();
                    CharacterManager.instance.AnimationIdle();
                    UiManager.instance.ChangeMonitor();
                    UiManager.instance.ChangeRing();

                    UiManager.instance.ShowDefaultPhase();
                    StartCoroutine("GameResetCoroutine");
                    break;
                case GameMode.kIntroView:
                    pill = 0;
                    score = 0;
                    // Pills and score start from zero and the round from 1 only here, at the intro
                    // of the first game after Main loads.
                    round = 1;

                    UiManager.instance.ShowIntroPhase();
                    StartCoroutine("GameIntroCoroutine");
                    break;
                case GameMode.kReady:
                    UiManager.instance.ShowDefaultPhase();
                    EffectManager.instance.PlayRoundSign(round);
                    break;
                case GameMode.kControlGauge:
                    EffectManager.instance.StopRoundSign();
                    UiManager.instance.ShowControlPhase();
                    StartCoroutine("GameStartCoroutine");
                    break;
                case GameMode.kAction:
                    // Stopping these coroutines by name ends touch-driven gauge movement and any
                    // pill boost still running, so power is frozen for the action phase.
                    EffectManager.instance.StopAllEffect();
                    UiManager.instance.ShowActionPhase();
                    SoundManager.instance.StopInBox();

                    // Coroutines started with a string name can only be stopped by the same name,
                    // which is why every phase coroutine is started by name.
                    StopCoroutine("pillAddCoroutine");
                    StopCoroutine("GaugeRemoveCoroutine");
                    StopCoroutine("GaugeAddCoroutine");
                    StartCoroutine("GameActionCoroutine");
                    break;
                case GameMode.kNextMatchSelect:
                    UiManager.instance.ShowBeforeResult();
                    SoundManager.instance.StopInBox();

                    StartCoroutine("NextMatchCoroutine");
                    break;
                case GameMode.kGameOver:
                    UiManager.instance.ShowBeforeResult();
                    SoundManager.instance.StopInBox();

                    StartCoroutine("GameOverCoroutine");
                    break;
            }
        }
    }

    private float _powValue;
    private float powValue {
        get { return _powValue; }
        set {
            // Clamps into 0..1 in two steps: negative values become 0 and anything above 1 becomes
            // 1.
            _powValue = value <= 0 ? 0 : value;
            _powValue = _powValue >= 1 ? 1 : _powValue;

            // Rounds up to two decimals for display; for example 0.731 gives Ceil(73.1) = 74, so
            // the gauge shows 0.74 and powLevel becomes 74. A stored value of 0.991 already gives
            // a level of 100, while _powValue keeps the unrounded number.
            float fillValue = Mathf.Ceil (_powValue * 100) / 100;
            UiManager.instance.powGauge.fillAmount = fillValue;
            powLevel = fillValue * 100;
        }
    }

    private float _powLevel;
    private float powLevel {
        get { return _powLevel; }
        set {
            _powLevel = value;
            // The "n0" format shows the level without decimals, such as "74%".
            UiManager.instance.powLevelText.text = _powLevel.ToString ("n0") + "%";
        }
    }

    private float _controlGaugeValue;
    private float controlGaugeValue {
        get { return _controlGaugeValue; }
        set {
            value = value < 0 ? 0 : value;
            // The control gauge stays in 0..1 and the UI fill always matches the stored value.
            _controlGaugeValue = value > 1 ? 1 : value;
            UiManager.instance.controlGauge.fillAmount = _controlGaugeValue;
        }
    }
    #endregion //GameManager

    #region #Base : 기본 유니티 구현함수
    void Awake () {
        if (instance == null) {
            instance = this;
            // Seeds Unity's random generator from the current tick count; the remainder by
            // int.MaxValue keeps the value inside the int range for the cast.
            Random.InitState ((int)(System.DateTime.Now.Ticks % int.MaxValue));
        }
        else {
            // A second GameManager coming from a newly loaded scene removes itself, so the
            // persistent one keeps its state across scenes.
            Destroy (gameObject);
            return;
        }
        DontDestroyOnLoad (gameObject);
    }

    void OnLoadScene (Scene scene, LoadSceneMode loadSceneMode) {
        // Started by name on every scene load, so both the title and the Main scene get their
        // managers initialised by the persistent instance.
        StartCoroutine ("InitCoroutine");
    }

    #endregion //Base

    #region #Init : 초기화

    System.Collections.IEnumerator InitCoroutine () {

        // The managers are initialised one after another in this order, each coroutine finishing
        // before the next starts.
        yield return StartCoroutine (Setting.InitCoroutine ());
        yield return StartCoroutine (DataManager.instance.InitCoroutine ());
        yield return StartCoroutine (SoundManager.instance.InitCoroutine ());
        yield return StartCoroutine (SpriteChart.instance.InitCoroutine ());
        AdManager.instance.CheckBanner ();

        if (SceneManager.GetActiveScene ().name.Equals ("Main")) {
            yield return StartCoroutine (MainSceneInitCoroutine ());
            SoundManager.instance.PlayBgm (1);
            SoundManager.instance.PlayCrowdBase ();
        }
        else {
            // Any scene other than Main is treated as the title scene here.
            CSelectBox.instance.LoadCharacter ();

            //리뷰요청 알림

            if (!Setting.isReviewed && DataManager.instance.archivementData.gameoverCounter == 9) {
                string titleString;
                string contentString;
                string yesString;
                string noString;

                if (Setting.languageCode == SystemLanguage.Korean) {
                    titleString = "Rate app";
                    contentString = "리뷰를 남겨주세요!";
                    yesString = "예";
                    noString = "아니오";
                }
                else {
                    titleString = "Rate app";
                    contentString = "Please rate us!!";
                    yesString = "Yes";
                    noString = "no";
                }

                // The first callback opens the store page through the Appstore component on a
                // child of this object. The second marks the app as reviewed so the prompt is not
                // shown again.
                MobileNativePopups.OpenAlertDialog(titleString, contentString, yesString, noString, () => {
                    gameObject.GetComponentInChildren<Appstore>().onViewAppstore();
                }, () => {
                    Setting.isReviewed = true;
                });
            }
        }
    }

    System.Collections.IEnumerator MainSceneInitCoroutine () {
        // The Main scene's own managers are initialised in order before the first phase is
        // entered. isFirstGame makes the reset phase pick the opening characters and go to the
        // intro.
        RTShareManager.instance.CaptureTargetScreen (true, false);

        yield return StartCoroutine (CharacterManager.instance.InitCoroutine ());
        yield return StartCoroutine (RoundManager.instance.InitCoroutine ());
        yield return StartCoroutine (UiManager.instance.InitCoroutine ());
        yield return StartCoroutine (EffectManager.instance.InitCoroutine ());

        isFirstGame = true;
        gameMode = GameMode.kLoadResource;
    }

    void OnEnable () {
        SceneManager.sceneLoaded += OnLoadScene;
    }

    void OnDisable () {
        SceneManager.sceneLoaded -= OnLoadScene;
    }

    #endregion //Init

    #region #LoadScene : 씬 로드
    public void OnGameScene () {
        // Stopping every coroutine first keeps a phase coroutine from assigning gameMode after the
        // scene has changed.
        StopAllCoroutines ();
        SceneManager.LoadScene ("Main");
    }

    public void OnTitleScene () {
        StopAllCoroutines ();

        isIngameToTitle = true;
        SoundManager.instance.StopCrowdBase ();
        SoundManager.instance.StopInBox ();
        SceneManager.LoadScene ("Title");
    }
    #endregion //LoadScene

    #region #GameMode : 리소스 로드
    System.Collections.IEnumerator LoadResourceCoroutine () {
        // Waits one frame before loading the character and moving on to the reset phase.
        yield return null;
        CharacterManager.instance.loadCharacter ();
        gameMode = GameMode.kReset;
    }
    #endregion //GameMode

    #region #GameMode : 인트로
    System.Collections.IEnumerator GameIntroCoroutine () {
        EffectManager.instance.PlayCameraIntro ();

        // The intro camera gets 5 seconds, then the ready sign appears. The tip box opens 2.5
        // seconds after that, so it shows over the ready phase.
        yield return new WaitForSeconds (5.0f);
        gameMode = GameMode.kReady;
        yield return new WaitForSeconds (2.5f);

        //로비복귀시에도 팁박스 출력
        if (Setting.isFirstPlay) {
            // The flag is cleared before the box opens, so the tip is shown once.
            Setting.isFirstPlay = false;
            UiManager.instance.OpenTipBox();
        }
    }
    #endregion //GameMode

    #region #GameMode : 리셋
    System.Collections.IEnumerator GameResetCoroutine () {
        if (isFirstGame) {
            isFirstGame = false;
            
            //첫 상대 캐릭 선출
            int enemyFaceIndex = RoundManager.instance.faceIndexWithTier(1);
            ChangeEnemyImage(enemyFaceIndex);

            //첫 사용자 캐릭 적용선출
            ChangeUserImage(DataManager.instance.selectCharacter);
            RoundManager.instance.UpdateIngameSetting(1);

            CharacterManager.instance.loadCharacter ();
            yield return null;
            gameMode = GameMode.kIntroView;
        }
        else {
            // Later matches skip the intro and show the ready sign after a 2-second pause.
            yield return new WaitForSeconds (2.0f);
            gameMode = GameMode.kReady;
        }
    }
    #endregion //GameMode

    #region #GameMode : 스타트
    System.Collections.IEnumerator GameStartCoroutine () {
        currentTime = 0.0f;
        CharacterManager.instance.AnimationGrapOut ();
        UiManager.instance.targetBox.SetBoxSize (settingInGame.targetBoxSize);
        UiManager.instance.targetBox.playMove (settingInGame.targetBoxSpd);

        // The phase ends when timeTotal runs out or power reaches 1. For example, with timeTotal 5
        // the time gauge shows 0.75 after 1.25 seconds.
        while (currentTime < settingInGame.timeTotal && !isPerfectGauge) {
            currentTime += Time.deltaTime;
            UiManager.instance.timeGauge.fillAmount = 1 - (currentTime / settingInGame.timeTotal);
            // The automatic gain is added here every frame, on top of whatever checkScore adds
            // while a gauge coroutine is running.
            powValue += settingInGame.powAuto * Time.deltaTime;

            if (powValue >= 1) {
                isPerfectGauge = true;
            }

            yield return new WaitForEndOfFrame ();
        }

        gameMode = GameMode.kAction;
    }
    #endregion //GameMode

    #region #GameMode : 액션
    System.Collections.IEnumerator GameActionCoroutine () {
        // A level of 100 or more counts as a perfect hit. It plays the cut scene with the user's
        // head and moves the character with a fixed value of 150 instead of the level.
        if (powLevel >= 100) {
            yield return new WaitForSeconds (0.1f);

            EffectManager.instance.PlayCutScene (settingInGame.userHeadIndex);

            if (Random.value > 0.5f) {
                SoundManager.instance.PlaySingle (SoundManager.instance.cutScene1);
            }
            else {
                SoundManager.instance.PlaySingle (SoundManager.instance.cutScene2);
            }

            yield return new WaitForSeconds (1.4f);

            CharacterManager.instance.AnimationJumpSpin ();
            // The second argument is true only in the first round.
            yield return StartCoroutine (CharacterManager.instance.CalcPositionCoroutine (150, round == 1));
        }
        else {
            CharacterManager.instance.AnimationJumpNormal ();
            yield return StartCoroutine (CharacterManager.instance.CalcPositionCoroutine (powLevel, round == 1));
        }

        UiManager.instance.targetBox.stopAnimation ();

        // Below 50 the match is lost; 50 to 99 wins normally, adding the level to the score and 1
        // pill; 100 or more adds 2 pills and plays the KO flash. For example, a level of 74 adds
        // 74 points and 1 pill, then goes on to the next match unless the round is 5 or more.
        if (powLevel >= 50) {
            CharacterManager.instance.AnimationSpeed (0);
            EffectManager.instance.PlayCameraShake ();

            SoundManager.instance.PlaySingle (SoundManager.instance.hitWin);

            if (powLevel >= 100) {
                //아치브먼트
                DataManager.instance.archivementData.KoCounter++;
                RTGameCenter.instance.checkAchievement();

                //KO연출
                EffectManager.instance.PlayBackFlash ();
                EffectManager.instance.PlayKo ();
                score += (int)powLevel;
                pill += PILLPERFECTWIN;
                EffectManager.instance.PlayGetPill2 ();
                EffectManager.instance.PlayScoreScaleUp (0.5f);

                if (Random.value > 0.5f) {
                    SoundManager.instance.PlayCrowdSingle (SoundManager.instance.crowdKOWin1);
                }
                else {
                    SoundManager.instance.PlayCrowdSingle (SoundManager.instance.crowdKOWin2);
                }

                yield return new WaitForSeconds (3.5f);

                // The perfect-win return walk takes 5/3 seconds with a back step of 0.3, while the
                // normal win uses the callee's defaults.
                float time = 5.0f / 3.0f;
                CharacterManager.instance.AnimationBackStep (0.3f);
                yield return StartCoroutine (CharacterManager.instance.MoveDefaultXPositionCoroutine (time));

                CharacterManager.instance.AnimationIdleSingle ();
            }
            else {
                EffectManager.instance.PlayKo ();
                EffectManager.instance.PlayScoreScaleUp ();
                score += (int)powLevel;
                pill += PILLDEFAULTWIN;
                EffectManager.instance.PlayGetPill1 ();
                if (Random.value > 0.5f) {
                    SoundManager.instance.PlayCrowdSingle (SoundManager.instance.crowdKOWin1);
                }
                else {
                    SoundManager.instance.PlayCrowdSingle (SoundManager.instance.crowdKOWin2);
                }

                yield return new WaitForSeconds (3.5f);

                CharacterManager.instance.AnimationBackStep ();
                yield return StartCoroutine (CharacterManager.instance.MoveDefaultXPositionCoroutine ());

                CharacterManager.instance.AnimationIdleSingle ();
            }

            // The round is only read here; a win in round 5 or later ends the game instead of
            // offering another match.
            if (round >= 5) {
                gameMode = GameMode.kGameOver;
            }
            else {
                gameMode = GameMode.kNextMatchSelect;
            }
        }
        else {
            // A loss still adds the power level reached to the score before the game-over phase.
            score += (int)powLevel;

            SoundManager.instance.PlaySingle (SoundManager.instance.hitLose);
            float rand = Random.value;
            // Splits the random value into about thirds to pick one of three losing crowd sounds.
            if (rand > 0.66f) {
                SoundManager.instance.PlayCrowdSingle (SoundManager.instance.crowdKOLose1);
            }
            else if (rand > 0.33f) {
                SoundManager.instance.PlayCrowdSingle (SoundManager.instance.crowdKOLose2);
            }
            else {
                SoundManager.instance.PlayCrowdSingle (SoundManager.instance.crowdKOLose3);
            }

            CharacterManager.instance.AnimationBackStep ();
            yield return StartCoroutine (CharacterManager.instance.MoveDefaultXPositionCoroutine ());

            CharacterManager.instance.AnimationIdle ();

            gameMode = GameMode.kGameOver;
        }
    }
    #endregion //GameMode

    #region #GameMode : 다음선수선택
    System.Collections.IEnumerator NextMatchCoroutine () {
        // Both result boxes open 1 second after the result UI is shown.
        yield return new WaitForSeconds (1.0f);
        NextMatchBox.instance.OnNextMatchBox ();
    }
    #endregion //GameMode

    #region #GameMode : 게임오버
    System.Collections.IEnumerator GameOverCoroutine () {
        yield return new WaitForSeconds (1.0f);
        GameOverBox.instance.OnGameOverBox ();
    }
    #endregion //GameMode

    #region #Behavior : 상호작용
    public void DownTouch () {
        // The first press in the ready phase starts filling the gauge and switches to gauge
        // control, which starts the timer. Presses in any other phase outside gauge control are
        // ignored.
        switch (gameMode) {
            case GameMode.kReady:
                StartCoroutine ("GaugeAddCoroutine");
                gameMode = GameMode.kControlGauge;
                break;
            case GameMode.kControlGauge:
                StartCoroutine ("GaugeAddCoroutine");
                break;
        }
    }

    public void UpTouch () {
        switch (gameMode) {
            case GameMode.kControlGauge:
                // Releasing only matters during gauge control; the gauge then falls until the next
                // press.
                StartCoroutine ("GaugeRemoveCoroutine");
                break;
        }
    }

    System.Collections.IEnumerator GaugeAddCoroutine () {
        // The add and remove coroutines stop each other by name, so only one direction moves the
        // gauge at a time.
        StopCoroutine ("GaugeRemoveCoroutine");

        while (true) {
            // Each frame moves the gauge by deltaTime times controlGaugeSpd, and the setter clamps
            // it at 1, or at 0 when falling.
            controlGaugeValue += Time.deltaTime * settingInGame.controlGaugeSpd;
            checkScore ();
            yield return new WaitForEndOfFrame ();
        }
    }

    System.Collections.IEnumerator GaugeRemoveCoroutine () {
        StopCoroutine ("GaugeAddCoroutine");

        while (true) {
            controlGaugeValue -= Time.deltaTime * settingInGame.controlGaugeSpd;
            checkScore ();
            yield return new WaitForEndOfFrame ();
        }
    }

    void checkScore () {
        // Power grows by powSpd per second while the gauge is inside the target box and by powAuto
        // per second outside it. The charge effects start when the gauge enters the box and stop
        // when it leaves.
        if (UiManager.instance.targetBox.IsInBox (controlGaugeValue)) {
            if (!beforeGrap_in) {
                beforeGrap_in = true;
                CharacterManager.instance.AnimationGrapIn ();
                SoundManager.instance.PlayInBox ();

                EffectManager.instance.PlayChargeEarthquake ();
                EffectManager.instance.PlayChargeFireParticle ();
                EffectManager.instance.PlayChargeSteam ();

                UiManager.instance.targetBox.TargetIn();
            }
            powValue += settingInGame.powSpd * Time.deltaTime;
        }
        else {
            if (beforeGrap_in) {
                beforeGrap_in = false;
                CharacterManager.instance.AnimationGrapOut ();
                SoundManager.instance.StopInBox ();

                EffectManager.instance.StopChargeEarthquake ();
                EffectManager.instance.StopChargeFireParticle ();
                EffectManager.instance.StopChargeSteam ();

                UiManager.instance.targetBox.TargetOut();
            }
            powValue += settingInGame.powAuto * Time.deltaTime;
        }
    }

    public void OnPill () {
        // Spends PILLNEED pills. The balance is not checked here.
        pill -= PILLNEED;
        EffectManager.instance.PlayExplosion ();
        // The boost is also stopped when the action phase starts.
        StartCoroutine ("pillAddCoroutine");
    }

    System.Collections.IEnumerator pillAddCoroutine () {
        float totalTime = 0;
        float timediff = 0;
        float addValue = 0;
        // Adds 0.5 power spread over 0.1 seconds in proportion to each frame's deltaTime, trimming
        // the last frame so the total is exactly 0.5 before clamping. With frames of 0.04 s the
        // adds are 0.2, 0.2 and, after trimming 0.04 to 0.02, 0.1.
        while (totalTime < 0.1f) {
            totalTime += timediff = Time.deltaTime;
            if (totalTime > 0.1f) {
                timediff -= (totalTime - 0.1f);
            }
            addValue = (timediff / 0.1f) * 0.5f;
            powValue += addValue;
            yield return new WaitForEndOfFrame ();
        }
    }

    #endregion //Behavior

    public void ChangeEnemyImage (int enemyFaceId) {
        // One face id sets all four parts, so head, body and hands always match for the opponent;
        // ChangeUserImage does the same for the player.
        instance.settingInGame.cpuHeadIndex = enemyFaceId;
        instance.settingInGame.cpuBodyIndex = enemyFaceId;
        instance.settingInGame.cpuFronthandIndex = enemyFaceId;
        instance.settingInGame.cpuBackhandIndex = enemyFaceId;
    }

    public void ChangeUserImage (int faceID) {
        instance.settingInGame.userHeadIndex = faceID;
        instance.settingInGame.userBodyIndex = faceID;
        instance.settingInGame.userFronthandIndex = faceID;
        instance.settingInGame.userBackhandIndex = faceID;
    }
}
