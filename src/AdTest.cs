/*
 * Drives a button that plays a rewarded video. While enabled, it listens to AdManager's
 * ChangeAdvertise event to set the button's interactable state. A press shows the reward zone's ad
 * only if it is ready. Awake wires the result callback before OnEnable runs.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdTest : MonoBehaviour
{
    ShowOptions options = new ShowOptions();

    void Awake()
    {
        options.resultCallback = HandleShowResult;
    }

    private void OnEnable()
    {
        AdManager.instance.ChangeAdvertise += ChangeAdvertise;

        AdManager.instance.CheckAd();
    }
    private void OnDisable()
    {
        AdManager.instance.ChangeAdvertise -= ChangeAdvertise;
    }
    void ChangeAdvertise(bool isPossible)
    {
        Button btn = gameObject.GetComponent<Button>();

        btn.interactable = isPossible;
    }

    public void btnBuy()
    {
        if (Advertisement.IsReady(AdManager.instance.rewardVideoZoneId))
        {
            Advertisement.Show(AdManager.instance.rewardVideoZoneId, options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished view re-runs CheckAd; skipped or failed views leave the button state
            // as it is.
            case ShowResult.Finished:
                {
                    AdManager.instance.CheckAd();

                    break;
                }
            case ShowResult.Skipped:
                {
                    break;
                }
            case ShowResult.Failed:
                {
                    break;
                }
        }
    }
}
