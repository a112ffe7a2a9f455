/*
 * Drives the two on-screen fighters, the user and the CPU. It applies skin sprites picked by the
 * game settings, fires animator triggers for idle, grab, jump and back-step poses, and keeps each
 * shadow's x in step with the pose. InitCoroutine must run before the pose methods, because it
 * records the default and centre positions they restore. Jumps are simulated in
 * CalcPositionCoroutine, which sets up the jump fields and calls Jump once per frame until the
 * height falls below the starting line, optionally capturing a screenshot at the top of the arc.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharacterManager : MonoBehaviour {

    public static CharacterManager instance = null;

    // 캐릭터 위치 정보
    //--------------------------------------------------
    public Transform userTransform;
    public Transform cpuTransform;
    /// <summary>
    /// Starting positions captured once in InitCoroutine and restored by the idle and move-back
    /// methods.
    /// </summary>
    private Vector2 defaultUserPosition;
    private Vector2 defaultCpuPosition;
    /// <summary>
    /// Middle of the stage at the user's starting height, used for jumps and back steps.
    /// </summary>
    private Vector2 centerPosition;
    //--------------------------------------------------

    public Animator userAnimator;
    public Animator cpuAnimator;

    [Space]
    [Header("캐릭터쪽 스킨 + 통합점프뛸때 CPU 스킨")]
    // 캐릭터 스킨 적용
    public SpriteRenderer body;
    public SpriteRenderer backhand;
    public SpriteRenderer head;
    public SpriteRenderer fronthand;

    [Space]
    public SpriteRenderer cpuInUserBody2;
    public SpriteRenderer cpuInUserBody;
    public SpriteRenderer cpuInUserHead;

    [Space]
    [Header("독립적으로 움직일때 CPU 스킨")]
    public SpriteRenderer cpuBody;
    public SpriteRenderer cpuBackhand;
    public SpriteRenderer cpuHead;
    public SpriteRenderer cpuFronthand;

    [Space]
    [Header("캐릭터별 그림자")]
    public GameObject userShadow;
    public GameObject cpuShadow;

    //------------------------------------------------
    //점프[인게임 캐릭터 점프 애니메이션]
    private Transform _transform;

    /// <summary>
    /// Loop flag for CalcPositionCoroutine; Jump clears it when the height falls below the start.
    /// </summary>
    private bool _isJumping; //점프중 확인
    /// <summary>
    /// Starting y of the jump; heights from Jump are added to it and it is restored on landing.
    /// </summary>
    private float _posY;
    private float _gravity;
    private float _jumpPower;
    private float _jumpSpeed;
    /// <summary>
    /// Elapsed jump time, advanced by deltaTime multiplied by the jump speed.
    /// </summary>
    private float _jumpTime;
    /// <summary>
    /// Cycles 0 to 3 across jumps to stagger the start delay.
    /// </summary>
    private int spinCounter;

    /// <summary>
    /// Highest height seen so far, used only to find the top of the arc for the screenshot.
    /// </summary>
    private float maxHeight;
    private bool isScreenShot;

    //------------------------------------------------

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public IEnumerator InitCoroutine()
    {
        // Read from the scene layout, so positions moved in the editor become the new defaults.
        defaultUserPosition = userTransform.localPosition;
        defaultCpuPosition = cpuTransform.localPosition;
        centerPosition = new Vector2(0.0f, defaultUserPosition.y);
        UpdateShadowPositionDefault();
        yield return null;
    }

    public void loadCharacter()
    {
        // Each character owns a block of 18 sprites and the small number picks the part, so body
        // index 2 reads sprite 11 + 36 = 47.
        body.sprite = SpriteChart.instance.characterSprite[11 + GameManager.instance.settingInGame.userBodyIndex * 18];
        head.sprite = SpriteChart.instance.characterSprite[1 + GameManager.instance.settingInGame.userHeadIndex * 18];
        backhand.sprite = SpriteChart.instance.characterSprite[5 + GameManager.instance.settingInGame.userBackhandIndex * 18];
        fronthand.sprite = SpriteChart.instance.characterSprite[6 + GameManager.instance.settingInGame.userFronthandIndex * 18];

        // The CPU is also drawn inside the user's rig for combined jumps, using parts 9, 10 and 0
        // of its block.
        cpuInUserBody2.sprite = SpriteChart.instance.characterSprite[9 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
        cpuInUserBody.sprite = SpriteChart.instance.characterSprite[10 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
        cpuInUserHead.sprite = SpriteChart.instance.characterSprite[0 + GameManager.instance.settingInGame.cpuHeadIndex * 18];

        // Separate CPU rig used when it moves on its own; it uses the same part offsets as the
        // user's rig.
        cpuBody.sprite = SpriteChart.instance.characterSprite[11 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
        cpuHead.sprite = SpriteChart.instance.characterSprite[1 + GameManager.instance.settingInGame.cpuHeadIndex * 18];
        cpuBackhand.sprite = SpriteChart.instance.characterSprite[5 + GameManager.instance.settingInGame.cpuBackhandIndex * 18];
        cpuFronthand.sprite = SpriteChart.instance.characterSprite[6 + GameManager.instance.settingInGame.cpuFronthandIndex * 18];
    }

    private void UpdateShadowPositionDefault()
    {
        // Only x changes; each shadow keeps its own y on the ground.
        userShadow.transform.localPosition = new Vector2(defaultUserPosition.x, userShadow.transform.localPosition.y);
        cpuShadow.transform.localPosition = new Vector2(defaultCpuPosition.x, cpuShadow.transform.localPosition.y);
    }

    private void UpdateShadowPositionGrap()
    {
        // Fixed x offsets for the grab pose, mirrored either side of the centre.
        userShadow.transform.localPosition = new Vector2(-17.0f, userShadow.transform.localPosition.y);
        cpuShadow.transform.localPosition = new Vector2(17.0f, cpuShadow.transform.localPosition.y);
    }

    private void UpdateShadowPositionJump()
    {
        // Both shadows meet at the centre, where the user stands during a jump.
        userShadow.transform.localPosition = new Vector2(0.0f, userShadow.transform.localPosition.y);
        cpuShadow.transform.localPosition = new Vector2(0.0f, cpuShadow.transform.localPosition.y);
    }

    private void UpdateShadowPosition()
    {
        // Follows the live fighter x, used while they slide apart.
        userShadow.transform.localPosition = new Vector2(userTransform.localPosition.x, userShadow.transform.localPosition.y);
        cpuShadow.transform.localPosition = new Vector2(cpuTransform.localPosition.x, cpuShadow.transform.localPosition.y);
    }

    public void AnimationIdle()
    {
        userAnimator.speed = 1.0f;
        cpuAnimator.speed = 1.0f;
        // Resets position as well as the animation, so any leftover offset from a jump or back
        // step is cleared.
        userTransform.localPosition = defaultUserPosition;
        cpuTransform.localPosition = defaultCpuPosition;
        userAnimator.SetTrigger("idle");
        cpuAnimator.SetTrigger("idle");
        UpdateShadowPositionDefault();
    }

    public void AnimationIdleSingle()
    {
        userAnimator.speed = 1.0f;
        userTransform.localPosition = defaultUserPosition;
        userAnimator.SetTrigger("idle");
        UpdateShadowPositionDefault();
    }

    public void AnimationGrapIn()
    {
        userAnimator.speed = 1.0f;
        cpuAnimator.speed = 1.0f;
        userAnimator.SetTrigger("grap_in");
        cpuAnimator.SetTrigger("grapped_in");
        UpdateShadowPositionGrap();
    }

    public void AnimationGrapOut()
    {
        userAnimator.speed = 1.0f;
        cpuAnimator.speed = 1.0f;
        userAnimator.SetTrigger("grap_out");
        cpuAnimator.SetTrigger("grapped_out");
        UpdateShadowPositionGrap();
    }

    public void AnimationJumpNormal()
    {
        userAnimator.speed = 1.0f;
        cpuAnimator.speed = 1.0f;
        userAnimator.SetTrigger("jump_normal");
        // Hides the CPU during jumps; AnimationBackStep is what shows it again.
        cpuAnimator.gameObject.SetActive(false);
        userTransform.localPosition = centerPosition;
        UpdateShadowPositionJump();

    }

    public void AnimationJumpSpin()
    {
        userAnimator.speed = 1.0f;
        cpuAnimator.speed = 1.0f;
        userAnimator.SetTrigger("jump_spin");
        cpuAnimator.gameObject.SetActive(false);
        userTransform.localPosition = centerPosition;
        UpdateShadowPositionJump();
    }

    public void AnimationBackStep(float _speed = 1.0f)
    {
        userAnimator.speed = _speed;
        cpuAnimator.speed = _speed;
        // Re-enables the CPU before triggering it, since a triggered animator on a disabled object
        // would not play.
        cpuAnimator.gameObject.SetActive(true);
        userAnimator.SetTrigger("backstep");
        cpuAnimator.SetTrigger("backstepped");
        // Both fighters start the back step from the centre; MoveDefaultXPositionCoroutine can
        // then spread them out.
        userTransform.localPosition = centerPosition;
        cpuTransform.localPosition = centerPosition;
    }

    public void AnimationSpeed(float _speed = 1.0f)
    {
        userAnimator.speed = _speed;
        cpuAnimator.speed = _speed;
    }

    /// <summary>
    /// Moves the fighters from the centre back to their default x over duration seconds, one step
    /// per frame.
    /// </summary>
    public IEnumerator MoveDefaultXPositionCoroutine(float duration = 0.5f)
    {
        float t = 0.0f;

        while(t < duration)
        {
            t += Time.deltaTime;

            // Lerp clamps t / duration at 1, so an overshooting last frame still lands on the
            // target; with duration 0.5 and t 0.25 the CPU is halfway.
            float posX = Mathf.Lerp(0.0f, defaultCpuPosition.x, t / duration);
            // The user mirrors the CPU around x = 0.
            userTransform.localPosition = new Vector2(-posX, userTransform.localPosition.y);
            cpuTransform.localPosition = new Vector2(posX, cpuTransform.localPosition.y);
            
            UpdateShadowPosition();
            yield return new WaitForEndOfFrame();
        }

        // Snaps to the exact defaults so the final position does not depend on frame timing.
        userTransform.localPosition = defaultUserPosition;
        cpuTransform.localPosition = defaultCpuPosition;

        UpdateShadowPosition();
    }

    public void userAnimatorStop()
    {
        // Speed 0 freezes both animators on their current frame; any of the pose methods sets it
        // back to 1.
        userAnimator.speed = 0.0f;
        cpuAnimator.speed = 0.0f;
    }

    public IEnumerator CalcPositionCoroutine(float powLevel, bool _isScreenShot = false)
    {
        isScreenShot = _isScreenShot;

        // Successive jumps wait 0.05, 0.10, 0.15 and then 0 seconds before starting, then the
        // cycle repeats.
        spinCounter = (spinCounter + 1) % 4;
        yield return new WaitForSeconds(spinCounter * 0.05f);

        // A power level of 150 or more gets the camera effect, the big jump sound and crowd noise.
        if(powLevel >= 150.0f)
        {
            EffectManager.instance.PlayCameraJump();
            SoundManager.instance.PlaySingle(SoundManager.instance.jump100);
            SoundManager.instance.PlayCrowdSingle(SoundManager.instance.crowdJump);
        }
        else
        {
            SoundManager.instance.PlaySingle(SoundManager.instance.jump70);
        }

        // Only the user transform rises; the CPU is hidden by the jump pose methods.
        _transform = userTransform;

        _isJumping = true;
        _posY = _transform.localPosition.y;
        _gravity = GameManager.instance.settingInGame.gravity;
        // A power of 150 with a weight of 2 gives an initial vertical speed of 1.5 * 2 = 3.
        _jumpPower = powLevel / 100 * GameManager.instance.settingInGame.jumpPowerWeight;
        _jumpTime = 0;
        _jumpSpeed = GameManager.instance.settingInGame.jumpSpd;
        // Below any real height, so the first frame always raises it.
        maxHeight = -1.0f;

        // Jump runs once per frame until it clears _isJumping on landing.
        while (_isJumping)
        {
            Jump(_jumpSpeed);
            yield return new WaitForEndOfFrame();
        }
    }

    private void Jump(float speed)
    {
        // Projectile height y = P·t − g·t²/2; with P = 3 and g = 6 it peaks at t = 0.5 (y = 0.75)
        // and goes below 0 after t = 1.
        float y = _jumpTime * _jumpTime * -_gravity / 2 + _jumpTime * _jumpPower;

        // The first frame whose height is not above the previous maximum is the top of the arc,
        // where a single capture is taken.
        if(isScreenShot)
        {
            if(maxHeight < y)
            {
                maxHeight = y;
            }
            else
            {
                // Cleared right after the capture so only one screenshot is taken per jump.
                RTShareManager.instance.CaptureTargetScreen(false, true);
                isScreenShot = false;
            }
        }

        _transform.localPosition = new Vector2(_transform.localPosition.x, _posY + y);
        // The speed scales simulated time, so a higher jumpSpd gives the same arc in less real
        // time.
        _jumpTime += Time.deltaTime * speed;
        // Landing is detected when the height goes below zero; a zero or negative jump power ends
        // the jump on the second frame.
        if (y < 0)
        {
            _isJumping = false;
            _jumpTime = 0;
            // Puts the fighter back exactly on the starting line instead of the slightly negative
            // height.
            _transform.localPosition = new Vector2(_transform.localPosition.x, _posY);
        }
    }
}
