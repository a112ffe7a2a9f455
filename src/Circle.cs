/*
 * A spawned circle counts its lifetime down each frame, shows the remaining seconds, and destroys
 * itself when time runs out, or after btnDown reports a score to CircleGame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Circle : MonoBehaviour
{
    public Text timeText;

    private float _lifeTime;

    public float lifeTime
    {
        get
        {
            return _lifeTime;
        }
        set
        {
            _lifeTime = value;

            timeText.text = _lifeTime.ToString("n2");
        }
    }

    private void OnEnable()
    {
        // Each enable restarts from the configured lifetime, read through the CircleGame static
        // instance.
        lifeTime = CircleGame.instance.settingCircle.lifeTime;

        StartCoroutine("timeCoroutine");
    }

    IEnumerator timeCoroutine()
    {
        while (lifeTime > 0)
        {
            lifeTime -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        Destroy(gameObject);       
    }

    public void btnDown()
    {
        CircleGame.instance.GetScore();
        Destroy(gameObject);
    }
}
