/*
 * Popup with the sound and music toggles that also forwards leaderboard, achievement and
 * purchase-restore requests. Each toggle flips the matching Setting property, which saves it, and
 * then redraws both button sprites from those values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Brilalia;

public class SettingBox : RTPopup
{
    public Animator settingBoxAnimator;

    public Button soundButton;
    public Sprite soundOnSprite;
    public Sprite soundOffSprite;

    public Button musicButton;
    public Sprite musicOnSprite;
    public Sprite musicOffSprite;

    public Button RestoreButton;

    public void OpenSettingBox()
    {
        // The restore button is hidden every time the box opens.
        RestoreButton.gameObject.SetActive(false);

        // Rebind resets the animator, so the opening animation starts from its first frame on
        // every open.
        settingBoxAnimator.Rebind();
        settingBoxAnimator.Play("setting");
        UpdateSoundMusicButton();
    }

    public void btnCloseSettingBox()
    {
        SoundManager.instance.PlayClick();
        ClosePopup();
    }

    public void btnSound()
    {
        Setting.isSound = !Setting.isSound;
        UpdateSoundMusicButton();
    }

    public void btnMusic()
    {
        Setting.isMusic = !Setting.isMusic;
        UpdateSoundMusicButton();

        // A music change takes effect at once: off stops the current track, and on starts track 0
        // rather than the track that was playing before.
        if (!Setting.isMusic) SoundManager.instance.StopBgm();
        else SoundManager.instance.PlayBgm(0);
    }

    public void btnRestorePurchase()
    {
        SoundManager.instance.PlayClick();
        PurchaseManager.Purchaser.instance.RestorePurchases();
    }

    public void btnLeaderBoard()
    {
        SoundManager.instance.PlayClick();
        RTGameCenter.instance.ShowLeaderboard();
    }

    public void btnAchivement()
    {
        SoundManager.instance.PlayClick();
        RTGameCenter.instance.ShowAchievement();
    }

    private void UpdateSoundMusicButton()
    {
        // The sprites follow Setting, so they stay correct even when the values were changed
        // elsewhere.
        if (Setting.isSound) soundButton.image.sprite = soundOnSprite;
        else soundButton.image.sprite = soundOffSprite;

        if (Setting.isMusic) musicButton.image.sprite = musicOnSprite;
        else musicButton.image.sprite = musicOffSprite;
    }
}
