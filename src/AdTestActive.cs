/*
 * Each press flips the test view's active state and asks AdManager to request and load a banner.
 */
using UnityEngine;

public class AdTestActive : MonoBehaviour
{
    public GameObject adTestViewObject;

    public void btnShowAdTestViewButton()
    {
        adTestViewObject.SetActive(!adTestViewObject.activeSelf);

        AdManager.instance.RequestAndLoadBanner();
    }
}
