using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Brilalia;

/// <summary>
/// Main scene HUD singleton. Score, round and pill texts follow GameManager's events; the phase
/// methods show and hide the HUD and its control group.
/// </summary>
public class UiManager : MonoBehaviour
{
    public static UiManager instance = null;

    // While set (a purchase is loading), the Back key is ignored.
    public bool uiStackLock;

    // hudGroup holds the texts, powGauge, powLevelText and controlGroup.
    public GameObject hudGroup;
    // controlGroup holds controlGauge, timeGauge, targetBox and pillButton.
    public GameObject controlGroup;

    public Image powGauge;
    public Image controlGauge;
    public Image timeGauge;
    public Text powLevelText;
    public Text scoreText;
    public Text roundText;
    public Text pillText;
    public Button pillButton;
    public TargetBox targetBox;

    public Image userMonitorImage;
    public Image cpuMonitorImage;
    public SpriteRenderer ringRenderer;
    // One ring per round, round 1 first.
    public Sprite[] ringSprites;

    public TipBox tipBox;
    public ExitBox exitBox;
    // In draw order, topmost last.
    public RTPopup[] popups;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// GameManager outlives this scene, so the handlers are removed when the scene goes.
    /// </summary>
    void OnEnable()
    {
        GameManager.instance.ChangeScore += OnChangeScore;
        GameManager.instance.ChangeRound += OnChangeRound;
        GameManager.instance.ChangePill += OnChangePill;
    }

    void OnDisable()
    {
        GameManager.instance.ChangeScore -= OnChangeScore;
        GameManager.instance.ChangeRound -= OnChangeRound;
        GameManager.instance.ChangePill -= OnChangePill;
    }

    void Update()
    {
        if (!uiStackLock && Input.GetKeyDown(KeyCode.Escape))
        {
            RTPopup.OnBackKey(popups, exitBox);
        }
    }

    /// <summary>
    /// Nothing to prepare: the texts are set by the events once kIntroView zeroes the values.
    /// </summary>
    public IEnumerator InitCoroutine()
    {
        yield return null;
    }

    private void OnChangeScore()
    {
        scoreText.text = GameManager.instance.score.ToString();
    }

    private void OnChangeRound()
    {
        roundText.text = "ROUND " + GameManager.instance.round;
    }

    private void OnChangePill()
    {
        int pill = GameManager.instance.pill;
        pillText.text = pill.ToString();
        // OnPill does not check the balance, so the button does.
        pillButton.interactable = pill >= GameManager.PILLNEED;
    }

    /// <summary>
    /// On the first game kReset drew the monitor and ring before the opponent and round 1 were
    /// set, so they are drawn again here.
    /// </summary>
    public void ShowIntroPhase()
    {
        hudGroup.SetActive(false);
        ChangeMonitor();
        ChangeRing();
    }

    public void ShowDefaultPhase()
    {
        hudGroup.SetActive(true);
        controlGroup.SetActive(false);
    }

    public void ShowControlPhase()
    {
        controlGroup.SetActive(true);
    }

    public void ShowActionPhase()
    {
        controlGroup.SetActive(false);
    }

    public void ShowBeforeResult()
    {
        controlGroup.SetActive(false);
    }

    public void ChangeMonitor()
    {
        userMonitorImage.sprite = SpriteChart.instance.matchCharacterSprite[GameManager.instance.settingInGame.userHeadIndex];
        cpuMonitorImage.sprite = SpriteChart.instance.matchCharacterSprite[GameManager.instance.settingInGame.cpuHeadIndex];
    }

    /// <summary>
    /// Round 1 shows ringSprites[0]. The index is clamped into the array, because round reads a
    /// meaningless value until kIntroView sets it, and rounds past the last ring reuse it.
    /// </summary>
    public void ChangeRing()
    {
        int index = GameManager.instance.round - 1;
        index = index < 0 ? 0 : index;
        index = index >= ringSprites.Length ? ringSprites.Length - 1 : index;
        ringRenderer.sprite = ringSprites[index];
    }

    public void OpenTipBox()
    {
        tipBox.gameObject.SetActive(true);
        tipBox.OpenTipBox();
    }

    public void btnPill()
    {
        SoundManager.instance.PlayClick();
        GameManager.instance.OnPill();
    }
}
