/*
 * Drives a moving target zone on a 0 to 1 gauge. minValue and maxValue are the zone's edges, and
 * their setters also redraw the fill images and sliders. SetBoxSize centres a zone of a given
 * width. playMove slides the zone left and right until stopMove, and IsInBox tests a gauge value
 * against the current edges.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Brilalia;

public class TargetBox : MonoBehaviour
{
    public Image minGauge;
    public Image maxGauge;

    public Slider minSlider;
    public Slider maxSlider;

    public Image horizonBar1;
    public Image horizonBar2;

    public Animator powTxtAni;

    private float _minValue;
    private float _maxValue;
    private float minValue
    {
        get { return _minValue; }
        set
        {
            _minValue = value;
            minGauge.fillAmount = value;
            minSlider.value = value;
        }
    }
    private float maxValue
    {
        get { return _maxValue; }
        set
        {
            _maxValue = value;
            // The max gauge fills from the other side, so 1 - value shades the part to the right
            // of the zone.
            maxGauge.fillAmount = 1 - value;
            maxSlider.value = value;
        }
    }

    // TargetBox가 움직이는 방향을 표시
    bool isLeft = false;

    public void SetGaugeMinMax(float _min, float _max)
    {
        minValue = _min;
        maxValue = _max;
    }

    // 게임 난이도 전환을 위한 메소드
    public void SetBoxSize(float _size)
    {
        // This centres the zone: a size of 0.3 gives 0.35 to 0.65. The bars treat the gauge as 180
        // units wide, so they become 52 units long.
        maxValue = 0.5f + _size / 2f;
        minValue = 0.5f - _size / 2f;

        horizonBar1.rectTransform.sizeDelta = new Vector2(180f * _size - 2, 3);
        horizonBar2.rectTransform.sizeDelta = new Vector2(180f * _size - 2, 3);
    }

    public void playMove(float _speed = 1)
    {
        // Stopping first keeps two movement loops from running at once.
        StopAllCoroutines();
        StartCoroutine("playMoveCoroutine", _speed);
    }
    public void stopMove()
    {
        StopAllCoroutines();
    }
    public void stopAnimation()
    {
        powTxtAni.Rebind();
    }

    public bool IsInBox(float _value)
    {
        // Both bounds are strict, so a value exactly on an edge counts as outside.
        if (_value > minValue && _value < maxValue)
            return true;
        else
            return false;
    }

    IEnumerator playMoveCoroutine(float _speed)
    {
        float diff = maxValue - minValue;

        // A random shift to the right of at most 1 - maxValue moves the start point while keeping
        // the zone inside the gauge.
        float startShift = UnityEngine.Random.Range(0, 1f - maxValue);

        minValue += startShift;
        maxValue += startShift;

        float currentSpeed = _speed * UnityEngine.Random.Range(GameManager.instance.settingInGame.targetBoxNextSpdMin, GameManager.instance.settingInGame.targetBoxNextSpdMax);

        //어쨌든 그 목표범위로 이동하는 코루틴이 필요하다.
        float t = 0;
        while (true)
        {
            t += Time.deltaTime;
            // Every targetBoxItv seconds the direction has an even chance of flipping.
            if(t >= GameManager.instance.settingInGame.targetBoxItv)
            {
                t = 0;
                if(UnityEngine.Random.value >= 0.5f)
                {
                    isLeft = !isLeft;
                }
            }

            // This step is computed before the end checks, so on the frame the zone reaches an end
            // it still moves one step past it before turning.
            float addValue = Time.deltaTime * currentSpeed * (isLeft ? -1 : 1);
            //최소값 박스 좌표를 좌우로 이동

            if (isLeft && minValue <= 0)
            {
                isLeft = false;
                currentSpeed = _speed * UnityEngine.Random.Range(GameManager.instance.settingInGame.targetBoxNextSpdMin, GameManager.instance.settingInGame.targetBoxNextSpdMax);

            }

            else if (!isLeft && minValue + diff >= 1)
            {
                isLeft = true;
                currentSpeed = _speed * UnityEngine.Random.Range(GameManager.instance.settingInGame.targetBoxNextSpdMin, GameManager.instance.settingInGame.targetBoxNextSpdMax);
            }
            minValue += addValue;
            maxValue = minValue + diff;

            PowPosUpdate(diff);

            yield return new WaitForEndOfFrame();

        }
    }

    void PowPosUpdate(float diff)
    {
        // Maps the zone's centre to a local x from -90 to 90, so a centre of 0.5 lands at 0.
        powTxtAni.gameObject.transform.localPosition = new Vector2(180f * (minValue + (diff / 2)) - 90f, 0);
    }

    public void TargetIn()
    {
        powTxtAni.Play("pow_blink");
    }

    public void TargetOut()
    {
        powTxtAni.Play("pow_white");
    }
}
