/*
 * Copies the best and total scores held by DataManager into two UI text labels each time
 * ScoreGroupUpdate is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreGroup : MonoBehaviour
{
    public Text bestScoreText;
    public Text totalScoreText;

    /// <summary>
    /// MainScene, HallScene
    /// </summary>
    public void ScoreGroupUpdate()
    {
        bestScoreText.text = DataManager.instance.bestScore.ToString();
        totalScoreText.text = DataManager.instance.totalScore.ToString();
    }

}
