/*
 * Shows a target range on 0 to 1 with two fill images and two sliders, and reports whether a value
 * lies strictly inside it. The range is set either by its bounds or by a size centred on 0.5.
 * playMove starts a coroutine that shifts the range right by a random amount, then slides it back
 * and forth at a randomised speed; stopMove or another playMove halts it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScopeGauge : MonoBehaviour {

    public Image minGauge;
    public Image maxGauge;
    public Slider minSlider;
    public Slider maxSlider;

    private float _minValue;

    private float minValue
    {
        get
        {
            return _minValue;
        }
        set
        {
            _minValue = value;

            minGauge.fillAmount = value;
            minSlider.value = value;
        }
    }

    private float _maxValue;

    private float maxValue
    {
        get
        {
            return _maxValue;
        }
        set
        {
            _maxValue = value;

            // maxGauge covers the part above the range, so a maximum of 0.7 fills 0.3.
            maxGauge.fillAmount = 1.0f - value;
            maxSlider.value = value;
        }
    }

    


    public void SetGaugeMinMax(float _min, float _max)
    {
        minValue = _min;
        maxValue = _max;
     

    }


    public void SetGaugeSize(float _size)
    {
        maxValue = 0.5f + _size / 2;
        minValue = 0.5f - _size / 2;
    }

    /// <summary>
    /// Kept between playMove calls, so movement resumes in the last direction.
    /// </summary>
    private bool isLeft;
    public void playMove(float _speed = 1.0f)
    {
        StopAllCoroutines();
        StartCoroutine("playMoveCoroutine", _speed);
    }

    public void stopMove()
    {
        StopAllCoroutines();
    }

    public bool IsInScope(float _value)
    {
        if (_value > minValue && _value < maxValue)
        {
            return true;
        }

        return false;
    }


    IEnumerator playMoveCoroutine(float _speed)
    {

        float diff = maxValue - minValue;

        // The shift is at most the room above maxValue, so a 0.4–0.6 range moves up by between 0
        // and 0.4.
        float startShift = Random.Range(0.0f, 1.0f - maxValue);
        minValue += startShift;
        maxValue += startShift;
        
        //초기 속도
        float currentSpeed = _speed * Random.Range(0.5f, 0.7f);

        float t = 0;
        while (true)
        {
            t += Time.deltaTime;
            // Needs GameManager.instance; every targetBoxItv seconds, the direction flips with
            // even odds.
            if (t >= GameManager.instance.settingInGame.targetBoxItv)
            {
                t = 0;

                if (Random.value >= 0.5f)
                {
                    isLeft = !isLeft;
                }
                    
            }

            float addValue = Time.deltaTime * currentSpeed * (isLeft ? -1 : 1);

            // The ends are checked before the step, so the range can pass 0 or 1 by one frame's
            // step before turning at a new random speed.
            if (isLeft && minValue <= 0)
            {
                isLeft = false;
                currentSpeed = _speed * Random.Range(0.5f, 0.7f);
            }
            else if (!isLeft && minValue + diff >= 1f)
            {
                isLeft = true;
                currentSpeed = _speed * Random.Range(0.5f, 0.7f);
            }

            minValue = minValue + addValue;
            maxValue = minValue + diff;

            yield return new WaitForEndOfFrame();
        }

    }
}
