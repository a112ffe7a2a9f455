/*
 * Inspector-tuned values read by CircleGame and Circle: time limit, gauge gain, decay and drain,
 * spawn rectangle, circle lifetime and spawn interval.
 */
using UnityEngine;

public class SettingCircle : MonoBehaviour {

    [TooltipAttribute("제한시간")]
    public float totalTime;

    [Header("점수게이지")]

    [TooltipAttribute("초당 점수 증가값")]
    public float addScorePerSec;
    [TooltipAttribute("배율당 증가값 감소곱하기값")]
    public float downSizingScore;
    [TooltipAttribute("초당 점수 감소값")]
    public float removeScorePerSec;

    [Space]

    [Header("원설정")]
    [TooltipAttribute("터치원 발생위치")]
    public RTRect rtRect;
    [TooltipAttribute("유지시간")]
    public float lifeTime;
    [TooltipAttribute("생성텀")]
    public float makeInterval;

    /// <summary>
    /// Serializable so the rectangle's corners can be edited in the Inspector.
    /// </summary>
    [System.Serializable]
    public struct RTRect{
        public Vector2 minVector;
        public Vector2 maxVector;
    }
}
