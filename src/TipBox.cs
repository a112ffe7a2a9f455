/*
 * Popup that replays its tip animation from the start when opened and plays a click when closed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Brilalia;
 
public class TipBox : RTPopup
{
    public Animator tipAnimator;

    public void OpenTipBox()
    {
        tipAnimator.Rebind();
        tipAnimator.Play("tip2");
    }

    public void btnCloseTipBox()
    {
        SoundManager.instance.PlayClick();
        ClosePopup();
    }
}
