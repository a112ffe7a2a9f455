using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main scene singleton offering three opponents after a won round. It is not a popup: its object
/// stays active and only its panel is shown and hidden.
/// </summary>
public class NextMatchBox : MonoBehaviour
{
    public static NextMatchBox instance = null;

    // Faces on offer, -1 for an empty slot. RoundManager.faceIndexWithTier skips these.
    public int enemyID0;
    public int enemyID1;
    public int enemyID2;

    public GameObject panel;
    // One per slot, 0 to 2.
    public Image[] faceImages;
    public Text[] tierTexts;

    private int[] tiers = new int[3];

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
    /// Slots are filled in turn, so each pick already skips the faces offered before it.
    /// </summary>
    public void OnNextMatchBox()
    {
        enemyID0 = -1;
        enemyID1 = -1;
        enemyID2 = -1;

        for (int i = 0; i < 3; ++i)
        {
            tiers[i] = RoundManager.instance.NextTier(GameManager.instance.round);
            int face = RoundManager.instance.faceIndexWithTier(tiers[i]);

            if (i == 0) enemyID0 = face;
            else if (i == 1) enemyID1 = face;
            else enemyID2 = face;

            faceImages[i].sprite = SpriteChart.instance.matchCharacterSprite[face];
            tierTexts[i].text = "Tier " + tiers[i];
        }

        panel.SetActive(true);
    }

    public void btnSelect(int slot)
    {
        SoundManager.instance.PlayClick();
        panel.SetActive(false);

        int face = slot == 0 ? enemyID0 : (slot == 1 ? enemyID1 : enemyID2);
        RoundManager.instance.PlayNextMatch(face, tiers[slot]);
    }
}
