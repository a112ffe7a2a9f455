/*
 * Inspector-tuned values for ElvenGame: gauge gain and decay, starting scope range, shrink factor
 * per hit, and control slider speed.
 */
using UnityEngine;

public class SettingElven : MonoBehaviour {

    [Header("점수게이지")]

    [TooltipAttribute("초당 점수 증가값")]
    public float addScorePerSec;
    [TooltipAttribute("배율당 증가값 감소곱하기값")]
    public float downSizingScore;
    [TooltipAttribute("초당 점수 감소값")]
    public float removeScorePerSec;

    [Space]

    [Header("스코프설정")]
    [TooltipAttribute("범위 최소값")]
    public float minValue;
    [TooltipAttribute("범위 최대값")]
    public float maxValue;
    [TooltipAttribute("움직임 시작방향")]
    public bool isLeft;
    [TooltipAttribute("스코프 속도")]
    public float speed;
    [TooltipAttribute("범위내 클릭성공 당 줄어드는 사이즈")]
    public float downSizingInScope;

    [Space]

    [Header("사용자 컨트롤 게이지 설정")]
    [TooltipAttribute("사용자 컨트롤 게이지 초당 속도")]
    public float controlSliderSpeedPerSec;
}
