using UnityEngine;

namespace Brilalia
{
    /// <summary>
    /// Base of the popups. A popup's panel is its own object, so closing hides that object.
    /// </summary>
    public class RTPopup : MonoBehaviour
    {
        public virtual void ClosePopup()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Back key of a scene: closes the topmost open popup (popups are in draw order, topmost
        /// last) through ClosePopup, or opens the exit box when none is open.
        /// </summary>
        public static void OnBackKey(RTPopup[] popups, ExitBox exitBox)
        {
            for (int i = popups.Length - 1; i >= 0; --i)
            {
                if (popups[i].gameObject.activeSelf)
                {
                    popups[i].ClosePopup();
                    return;
                }
            }
            exitBox.OpenExitBox();
        }
    }
}
