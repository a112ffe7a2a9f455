/*
 * Holds gameplay tuning values as plain inspector fields and has no logic of its own.
 * RoundManager.UpdateIngameSetting overwrites the target box size, interval and speed range for
 * each tier, and TargetBox reads the interval and the speed range while the box moves.
 */
using UnityEngine;
using Brilalia;

[ExecuteInEditMode]
public class SettingInGame : MonoBehaviour
{
    [Tooltip("제한시간")]
    public float timeTotal;


    [Header ("파워게이지")]
    [Tooltip("초당 파워게이지 증가값")]
    public float powSpd;
    [Tooltip("파워게이지 시작배율")]
    public float powPre;
    [Tooltip("배율당 증가값 감소곱하기값")]
    public float powResist;
    [Tooltip("파워게이지 밖에서도 차오르는 양")]
    public float powAuto;


    [Space]
    [Header ("타겟박스 설정")]
    [Tooltip("타겟박스 사이즈")]
    public float targetBoxSize;
    /// <summary>
    /// Seconds between chances to flip the box's direction; tier 1 sets 1.5.
    /// </summary>
    [Tooltip("타겟박스 방향전환 빈도시간")]
    public float targetBoxItv;

    [Tooltip("타겟박스의 속도")]
    public float targetBoxSpd;
 
    [Space]
    [Tooltip("타겟박스의 방향전환시 랜덤속도변화율(최소값)")]
    public float targetBoxNextSpdMin;
    [Tooltip("타겟박스의 방향전환시 랜덤속도변화율(최대값)")]
    public float targetBoxNextSpdMax;


    [Space]
    [Header ("사용자 컨트롤 게이지 설정")]
    [Tooltip("사용자 컨트롤 게이지 초당 속도")]
    public float controlGaugeSpd;

    [Space]
    [Header ("점프 물리 가중치")]
    [Tooltip("중력가속도")]
    public float gravity;
    [Tooltip("점프힘 가중치")]
    public float jumpPowerWeight;
    [Tooltip("점프시 애니메이션 속도")]
    public float jumpSpd;


    [Space]
    [Header ("사용자스킨")]
    public int userHeadIndex;
    public int userBodyIndex;
    public int userFronthandIndex;
    public int userBackhandIndex;

    [Space]
    [Header("CPU스킨")]
    public int cpuHeadIndex;
    public int cpuBodyIndex;
    public int cpuFronthandIndex;
    public int cpuBackhandIndex;
}
