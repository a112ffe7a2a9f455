/*
 * Shop popup for three non-consumable products. A buy button shows a loading animation, locks the
 * UI stack of the current scene and asks the purchaser to buy. The purchaser then calls
 * ChangePurchase through its delegate, which removes the lock and, on success, refreshes which
 * items show as purchased. The delegate is hooked only while the object is enabled, so results
 * that arrive while the shop is inactive are not handled here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Brilalia;

public class ShopBox : RTPopup
{
    public Animator shopAnimator;
    public Animator silverOpenAnimator;
    public Animator goldOpenAnimator;
    public Animator loadingAnimator;

    public GameObject hotSaleButton;
    public GameObject silverKeyButton;
    public GameObject goldKeyButton;
    public GameObject hotSalePurchased;
    public GameObject silverKeyPurchased;
    public GameObject goldKeyPurchased;

    public void OpenShop()
    {
        // Activating the object first runs OnEnable, so the purchase callback is hooked before any
        // buy button can be used.
        gameObject.SetActive(true);
        shopAnimator.Rebind();
        shopAnimator.Play("shop_popup");

        CheckPurchased();
    }

    public void btnCloseShop()
    {
        SoundManager.instance.PlayClick();
        ClosePopup();
    }

    private void OnEnable()
    {
        PurchaseManager.Purchaser.instance.buyProductDelegate += ChangePurchase;
    }

    private void OnDisable()
    {
        // Unhooking here keeps an inactive shop from receiving callbacks.
        PurchaseManager.Purchaser.instance.buyProductDelegate -= ChangePurchase;
    }

    public void btnBuySilverKey()
    {
        Loading(true);
        PurchaseManager.Purchaser.instance.BuyNonConsumable("SilverKey");
    }

    public void btnBuyGoldKey()
    {
        Loading(true);
        PurchaseManager.Purchaser.instance.BuyNonConsumable("GoldKey");
    }

    public void btnBuyHotSale()
    {
        Loading(true);
        PurchaseManager.Purchaser.instance.BuyNonConsumable("HotSale");
    }
    #region 구매 완료시 실행할 함수
    private void ChangePurchase(string id, bool isSucess)
    {
        // Both outcomes end the loading state; only a success rechecks ownership.
        if (isSucess)
        {
            CheckPurchased();
            Loading(false);
            // When logged in to Google Play Games, its popups are centred horizontally after a
            // purchase.
            if (Brilalia.RTGameCenter.instance.bLogin)
            {
                ((GooglePlayGames.PlayGamesPlatform)Social.Active).SetGravityForPopups(GooglePlayGames.BasicApi.Gravity.CENTER_HORIZONTAL);
            }
        }
        else
        {
            Loading(false);
        }
    }
    #endregion 구매 완료시 실행할 함수
    private void CheckPurchased()
    {
        if (PurchaseManager.Purchaser.instance.isGoldKey)
        {
            // Owning the gold key counts every character as unlocked for achievement tracking.
            DataManager.instance.archivementData.UnlockCharacterCounter = DataManager.TOTALCHARACTER;
            RTGameCenter.instance.checkAchievement();
            goldKeyButton.SetActive(false);
            goldKeyPurchased.SetActive(true);
        }
        if (PurchaseManager.Purchaser.instance.isSilverKey)
        {
            silverKeyButton.SetActive(false);
            silverKeyPurchased.SetActive(true);
        }
        // The hot sale is shown as purchased only when both keys are owned, whichever way they
        // were bought.
        if (PurchaseManager.Purchaser.instance.isGoldKey && PurchaseManager.Purchaser.instance.isSilverKey)
        {
            hotSaleButton.SetActive(false);
            hotSalePurchased.SetActive(true);
        }

    }

    private void Loading(bool isPlay)
    {
        if (isPlay)
        {
            // The lock belongs to UiManager in the scene named "Main" and to TitleManager in any
            // other scene; releasing it uses the same test, so the same flag is cleared.
            if (SceneManager.GetActiveScene().name.Equals("Main"))
            {
                UiManager.instance.uiStackLock = true;
            }
            else
            {
                TitleManager.instance.uiStackLock = true;
            }
            loadingAnimator.Rebind();
            loadingAnimator.gameObject.SetActive(true);
            loadingAnimator.Play("loading");
        }
        else
        {
            if (SceneManager.GetActiveScene().name.Equals("Main"))
            {
                UiManager.instance.uiStackLock = false;
            }
            else
            {
                TitleManager.instance.uiStackLock = false;
            }
            loadingAnimator.gameObject.SetActive(false);
        }
    }
}
