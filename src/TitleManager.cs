using UnityEngine;
using Brilalia;

/// <summary>
/// Title scene singleton: start and shop buttons, the first-start animation and the Back key.
/// </summary>
public class TitleManager : MonoBehaviour
{
    public static TitleManager instance = null;

    // While set (a purchase is loading), the Back key is ignored.
    public bool uiStackLock;

    public Animator titleAnimator;
    public Animator fadeAnimator;

    public ShopBox shopBox;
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

    void Start()
    {
        // Back from a game: no first-start animation, so its end event's fade and BGM run here.
        if (GameManager.instance.isIngameToTitle)
        {
            GameManager.instance.isIngameToTitle = false;
            FadeInWhiteStart();
            SoundManager.instance.PlayBgm(0);
        }
        else
        {
            // Its end event is TitleAnimationControler.finishFirstStartAnimation.
            titleAnimator.Play("first_start");
        }
    }

    void Update()
    {
        if (!uiStackLock && Input.GetKeyDown(KeyCode.Escape))
        {
            RTPopup.OnBackKey(popups, exitBox);
        }
    }

    public void FadeInWhiteStart()
    {
        fadeAnimator.Play("fade_in_white");
    }

    public void btnShopBox()
    {
        SoundManager.instance.PlayClick();
        shopBox.OpenShop();
    }

    public void btnStart()
    {
        SoundManager.instance.PlayClick();
        GameManager.instance.OnGameScene();
    }
}
