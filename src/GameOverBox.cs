/*
 * Shows the end-of-game result box. On opening it counts the game over, may show an interstitial
 * ad, checks achievements, shows the final score, saves a new per-character high score and plays
 * the popup animation. A single instance is kept in a static field for GameManager to call. The
 * buttons lead back to the title, the store page, the leaderboard or sharing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using Brilalia;

public class GameOverBox : MonoBehaviour {
    public static GameOverBox instance;
    public Animator gameOverAnimator;
    public Text finalScoreText;
    public ScoreGroup scoreGroup;

    #region #Base : 기본 유니티 구현함수
    void Awake () {
        if (instance == null) {
            instance = this;
        }
        else {
            Destroy (gameObject);
        }
    }
    #endregion //Base

    #region #GameOver : 게임오버 박스
    public void OnGameOverBox () {
        //게임오버 카운팅
        DataManager.instance.archivementData.gameoverCounter++;

        //광고 차단 확인
        if (PurchaseManager.Purchaser.instance.isGoldKey || PurchaseManager.Purchaser.instance.isSilverKey) {
            //광고 차단시 광고 미노출
        }
        else {
            //광고 노출조건 체크 - 2의 배수일때 무조건 광고
            if ((DataManager.instance.archivementData.gameoverCounter) % 2 == 0)
            {
                //광고 분류 체크 
                if ((DataManager.instance.archivementData.gameoverCounter / 2) % 2 == 0)
                {
                    AdManager.instance.ShowAdmobInterStitial();
                }
                else
                {
                    AdManager.instance.ShowUnityInterStitial();
                }
            }
        }

        //아치브먼트
        RTGameCenter.instance.checkAchievement();

        finalScoreText.text = GameManager.instance.score.ToString ();
        // The high score is kept per character, keyed by the user's head index and stored in
        // XORINT form like the live score. An equal score is also written back and saved.
        int highScore = DataManager.instance.XORINT(DataManager.instance.characterDataDictionary[GameManager.instance.settingInGame.userHeadIndex].score);

        if (GameManager.instance.score >= highScore)
        {
            DataManager.instance.characterDataDictionary[GameManager.instance.settingInGame.userHeadIndex].score = DataManager.instance.XORINT(GameManager.instance.score);
            DataManager.instance.saveLocalFixed();
        }
        
        // The score is shown in green when it exceeds the best score as DataManager reports it at
        // this point, and in white otherwise.
        if (DataManager.instance.bestScore < GameManager.instance.score)
        {
            finalScoreText.color = Color.green;
        }
        else
        {
            finalScoreText.color = Color.white;
        }
        
        scoreGroup.ScoreGroupUpdate();

        gameOverAnimator.Play ("gameover_popup");
    }

    public void btnOnTitle () {
        SoundManager.instance.PlayClick ();
        // The title scene is loaded one frame after the click, from a coroutine on this box.
        StartCoroutine ("OnTitleSceneCoroutine");
    }

    System.Collections.IEnumerator OnTitleSceneCoroutine () {
        yield return null;
        GameManager.instance.OnTitleScene ();
    }

    public void btnReview () {
        SoundManager.instance.PlayClick ();
        GameManager.instance.GetComponentInChildren<Appstore> ().onViewAppstore ();
    }

    public void btnLeaderBoard () {
        SoundManager.instance.PlayClick ();
        RTGameCenter.instance.ShowLeaderboard ();
    }

    public void btnShare () {
        RTShareManager.instance.OnShareButton ();
    }
    #endregion //GameOver
}
