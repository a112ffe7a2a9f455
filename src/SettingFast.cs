/*
 * Inspector-tuned values for FastGame: time limit, gain per tap, per-multiplier decay factor and
 * drain per second.
 */
using UnityEngine;

public class SettingFast : MonoBehaviour {

    [TooltipAttribute("제한시간")]
    public float totalTime;

    [Space]

    [Header("점수게이지")]

    [TooltipAttribute("증가값")]
    public float addValue;
    [TooltipAttribute("배율당 증가값 감소곱하기값")]
    public float downSizing;
    [TooltipAttribute("초당 감소량")]
    public float removeValuePerSec;
}
