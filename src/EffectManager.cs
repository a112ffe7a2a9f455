/*
 * Drives the one-shot visual effects of a match: camera moves, the score pop, the cut-in face, KO
 * and flash overlays, ready and round signs, pill pickups and three charge effects. Game code
 * reaches the single kept instance through the static field. Most effects play a named Animator
 * state or set a trigger. The charge effects are switched by activating their GameObjects or by
 * starting and stopping a particle system. StopAllEffect clears the round sign and the charge
 * effects between phases.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EffectManager : MonoBehaviour {
    public static EffectManager instance;

    public Animator cameraAnimator;
    public Animator scoreAnimator;
    public Animator cutSceneAnimator;
    public Image cutSceneFaceImage;
    public Animator koAnimator;
    public Animator backFlashAnimator;
    public Animator readyAnimator;
    public Animator roundAnimator;
    public Animator getPillAnimator;
    public Animator chargeEarthquakeAnimator;
    public ParticleSystem chargeFireParticle;
    public Animator chargeSteamAnimator;
    public Animator powerExplosionAnimator;

    #region #Base : 기본 유니티 구현함수
    /// <summary>
    /// The first instance becomes the shared one and any later copy destroys its own GameObject, so
    /// instance keeps pointing at the first.
    /// </summary>
    void Awake () {
        if (instance == null) {
            instance = this;
        }
        else {
            Destroy (gameObject);
        }
    }
    #endregion //Base

    #region #Init

    public System.Collections.IEnumerator InitCoroutine () {
        yield return null;
    }

    #endregion //Init

    public void PlayCameraIntro () {
        cameraAnimator.Play ("IntroAnimation");
    }

    public void PlayCameraJump () {
        cameraAnimator.Play ("JumpAnimation");
    }

    public void PlayCameraShake () {
        cameraAnimator.Play ("ShakeAnimation");
    }

    public void PlayScoreScaleUp (float _speed = 1) {
        // The speed stays on the Animator after this call, so a later call with the default 1 is
        // what returns it to normal playback; 0.5 plays the pop at half speed.
        scoreAnimator.speed = _speed;
        scoreAnimator.Play ("Boom");
    }

    public void PlayGetPill1 () {
        // Rebind resets the Animator first, so a pickup that is still playing restarts from its
        // first frame instead of being ignored.
        getPillAnimator.Rebind ();
        getPillAnimator.Play ("get_pill1");
    }

    public void PlayGetPill2 () {
        getPillAnimator.Rebind ();
        getPillAnimator.Play ("get_pill2");
    }

    public void PlayCutScene (int maskID = 0) {
        // Any id other than 0 or 1 is mapped to 2, so the sprite index is always 0, 1 or 2; for
        // example 5 or -1 both pick cutSceneSprite[2].
        if (maskID != 0 && maskID != 1) maskID = 2;
        cutSceneFaceImage.sprite = SpriteChart.instance.cutSceneSprite[maskID];
        cutSceneAnimator.SetTrigger ("cutscene");
    }

    public void PlayKo (float _speed = 1) {
        // As with the score pop, this speed stays on the KO Animator until the next call sets it
        // again.
        koAnimator.speed = _speed;
        koAnimator.SetTrigger ("ko");
    }

    public void PlayBackFlash () {
        backFlashAnimator.SetTrigger ("backflash");
    }

    public void PlayReady () {
        readyAnimator.Rebind ();
        readyAnimator.Play ("ready");
    }

    public void StopReady () {
        // Rebind alone, without Play, puts the ready sign back in the Animator's initial state.
        readyAnimator.Rebind ();
    }

    public void PlayRoundSign (int roundnumber) {
        // Only rounds 1 to 5 have a sign; any other number plays nothing and leaves the Animator
        // as it was.
        switch (roundnumber) {
            case 1:
                roundAnimator.Play ("round1");
                break;
            case 2:
                roundAnimator.Play ("round2");
                break;
            case 3:
                roundAnimator.Play ("round3");
                break;
            case 4:
                roundAnimator.Play ("round4");
                break;
            case 5:
                roundAnimator.Play ("round5");
                break;
        }
    }

    public void StopRoundSign () {
        roundAnimator.Rebind ();
    }

    public void PlayChargeEarthquake () {
        // Shown and hidden by toggling the whole GameObject rather than an Animator state, and the
        // steam effect works the same way.
        chargeEarthquakeAnimator.gameObject.SetActive (true);
    }

    public void StopChargeEarthquake () {
        chargeEarthquakeAnimator.gameObject.SetActive (false);
    }

    public void PlayChargeFireParticle () {
        chargeFireParticle.Play ();
    }

    public void StopChargeFireParticle () {
        chargeFireParticle.Stop ();
    }

    public void PlayChargeSteam () {
        chargeSteamAnimator.gameObject.SetActive (true);
    }

    public void StopChargeSteam () {
        chargeSteamAnimator.gameObject.SetActive (false);
    }

    public void PlayExplosion () {
        powerExplosionAnimator.Play ("power_explosion");
    }

    public void StopAllEffect () {
        // Only the round sign and the three charge effects are stopped; the KO, flash, cut-scene
        // and camera animations are left to finish.
        StopRoundSign ();
        StopChargeEarthquake ();
        StopChargeFireParticle ();
        StopChargeSteam ();
    }
}
