/*
 * Exit confirmation popup whose behaviour depends on the active scene. In Main it pauses time
 * while open and its OK button returns to the title. In any other scene OK quits the application.
 * Closing through ClosePopup runs the close button's handler, so the click sound and the time
 * resume happen there too.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Brilalia;

public class ExitBox : RTPopup {
    public GameObject panel;

    public void OpenExitBox () {
        panel.SetActive (true);

        if (SceneManager.GetActiveScene ().name.Equals ("Main")) {
            // Setting timeScale to 0 freezes the match behind the popup; both buttons set it back
            // to 1 before closing.
            Time.timeScale = 0;
        }
    }

    public override void ClosePopup()
    {
        btnCloseExitBox();
    }

    public void btnCloseExitBox () {
        SoundManager.instance.PlayClick ();
        if (SceneManager.GetActiveScene ().name.Equals ("Main")) {
            Time.timeScale = 1;
            base.ClosePopup();
        }
        else {
            base.ClosePopup();
        }
    }

    public void btnOkExitBox () {
        SoundManager.instance.PlayClick ();

        if (SceneManager.GetActiveScene ().name.Equals ("Main")) {
            Time.timeScale = 1;
            base.ClosePopup();

            GameManager.instance.OnTitleScene ();

        }
        else {
            base.ClosePopup();
            Application.Quit ();
        }
    }
}
