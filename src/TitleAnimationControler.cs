/*
 * Starts the title's white fade-in and background track 0 together.
 */
using UnityEngine;

public class TitleAnimationControler : MonoBehaviour
{

    public void finishFirstStartAnimation()
    {
        TitleManager.instance.FadeInWhiteStart();
        SoundManager.instance.PlayBgm(0);
    }
}
