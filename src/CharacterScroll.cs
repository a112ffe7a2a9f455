/*
 * One row of the character select list. It shows the locked or unlocked state, colours the score
 * green when it equals the best, shows Yes on the selected row and No on the others, and forwards
 * its button presses to CSelectBox or to the title screen's shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterScroll : MonoBehaviour
{
    //Inspector
    public int indexID;
    public Image characterFaceImage;
    public Text numberText;
    public GameObject stateLock;
    public GameObject stateUnLock;
    public Button YesButton;
    public Button NoButton;
    public Button AdButton;
    public Button KeyButton;
    public Text scoreText;
    //------

    private bool _isBestScore;
    private bool _isSelected;

    public bool IsBestScore
    {
        get
        {
            return _isBestScore;
        }
        set
        {
            _isBestScore = value;

            // Colour is the only visible effect; CSelectBox sets this on every open.
            if (_isBestScore)
            {
                scoreText.color = Color.green;
            }
            else
            {
                scoreText.color = Color.white;
            }
        }
    }

    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }
        set
        {
            _isSelected = value;

            // Exactly one of Yes and No is visible on each row.
            if (_isSelected)
            {
                YesButton.gameObject.SetActive(true);
                NoButton.gameObject.SetActive(false);
            }
            else
            {
                YesButton.gameObject.SetActive(false);
                NoButton.gameObject.SetActive(true);
            }
        }
    }

    public void UnLock(bool _isUnLock)
    {
        // The lock and unlock objects are always set opposite to each other.
        stateUnLock.SetActive(_isUnLock);
        stateLock.SetActive(!_isUnLock);
    }

    public void btnYes()
    {
        SoundManager.instance.PlayClick();
        CSelectBox.instance.OnSelect(indexID);
    }

    public void btnAd()
    {
        SoundManager.instance.PlayClick();
        CSelectBox.instance.OnAd(indexID);
    }

    public void btnKey()
    {
        SoundManager.instance.PlayClick();
        // The key button opens the shop rather than unlocking anything directly.
        TitleManager.instance.btnShopBox();
    }
}
