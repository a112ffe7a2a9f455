/*
 * Swaps the sprites of a layered character (body, head, front and back hand) to the frame for each
 * pose. Each frame is picked from SpriteChart.instance.characterSprite using the part indices
 * stored in GameManager.instance.settingInGame. The chart is read as consecutive blocks of 18
 * sprites, one block per part index, and each pose method adds a fixed offset into the block.
 * isUser chooses between the user's and the CPU's indices. The jump poses also set the opponent's
 * renderers (cpuBody, cpuBody2, cpuHead) and do nothing when isUser is false.
 */
using UnityEngine;

public class CharacterAnimationControl : MonoBehaviour
{
    /// <summary>
    /// True makes every pose read the user* indices from settingInGame; false makes them read the
    /// cpu* indices and turns the Jump_* methods into no-ops.
    /// </summary>
    public bool isUser;
    /// <summary>
    /// Renderers for the character's own layers; each pose replaces only some of them, so the
    /// others keep whatever sprite the previous pose left.
    /// </summary>
    public SpriteRenderer body, backhand, head, fronthand;
    /// <summary>
    /// Opponent renderers, set only by the Jump_* methods while isUser is true; cpuBody2 is set
    /// only by the Jump_spin_* methods, always from the CPU body block at offset 9.
    /// </summary>
    [Space]
    public SpriteRenderer cpuBody2, cpuBody, cpuHead;
    /// <summary>
    /// Each index is offset + partIndex * 18: with userBodyIndex 2 the body takes entry 11 + 36 =
    /// 47, and with userHeadIndex 0 the head takes entry 1. The chart must hold at least (largest
    /// index + 1) * 18 sprites, or the array access throws. Along with Backstep_1, this is one of
    /// two poses that set all four layers, so it replaces anything an earlier pose changed.
    /// </summary>
    public void Idle_1()
    {
        if (isUser)
        {
            body.sprite = SpriteChart.instance.characterSprite[11 + GameManager.instance.settingInGame.userBodyIndex * 18];
            backhand.sprite = SpriteChart.instance.characterSprite[5 + GameManager.instance.settingInGame.userBackhandIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[1 + GameManager.instance.settingInGame.userHeadIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[6 + GameManager.instance.settingInGame.userFronthandIndex * 18];
        }
        else
        {
            body.sprite = SpriteChart.instance.characterSprite[11 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            backhand.sprite = SpriteChart.instance.characterSprite[5 + GameManager.instance.settingInGame.cpuBackhandIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[1 + GameManager.instance.settingInGame.cpuHeadIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[6 + GameManager.instance.settingInGame.cpuFronthandIndex * 18];
        }
    }
    /// <summary>
    /// Changes only the body, to offset 12, so head and hands stay as Idle_1 or the previous pose
    /// set them.
    /// </summary>
    public void Idle_2()
    {
        if (isUser)
        {
            body.sprite = SpriteChart.instance.characterSprite[12 + GameManager.instance.settingInGame.userBodyIndex * 18];
        }
        else
            body.sprite = SpriteChart.instance.characterSprite[12 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
    }
    /// <summary>
    /// Body offset 14, head offset 0 and fronthand offset 7 of their blocks; the backhand is left
    /// as it was.
    /// </summary>
    public void Grap_out_1()
    {
        if (isUser)
        {
            body.sprite = SpriteChart.instance.characterSprite[14 + GameManager.instance.settingInGame.userBodyIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.userHeadIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[7 + GameManager.instance.settingInGame.userFronthandIndex * 18];
        }
        else
        {
            body.sprite = SpriteChart.instance.characterSprite[14 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.cpuHeadIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[7 + GameManager.instance.settingInGame.cpuFronthandIndex * 18];
        }
    }
    /// <summary>
    /// Makes exactly the same assignments as Grap_out_1, so the two poses look identical.
    /// </summary>
    public void Grap_in_1()
    {
        if (isUser)
        {
            body.sprite = SpriteChart.instance.characterSprite[14 + GameManager.instance.settingInGame.userBodyIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.userHeadIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[7 + GameManager.instance.settingInGame.userFronthandIndex * 18];
        }
        else
        {
            body.sprite = SpriteChart.instance.characterSprite[14 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.cpuHeadIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[7 + GameManager.instance.settingInGame.cpuFronthandIndex * 18];
        }

    }
    /// <summary>
    /// Sets the user's body (offset 15), head and fronthand, plus the opponent's body (offset 10)
    /// and head from the cpu* indices; cpuBody2 is not touched here.
    /// </summary>
    public void Jump_normal_1()
    {
        if (isUser)
        {
            body.sprite = SpriteChart.instance.characterSprite[15 + GameManager.instance.settingInGame.userBodyIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.userHeadIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[7 + GameManager.instance.settingInGame.userFronthandIndex * 18];

            cpuBody.sprite = SpriteChart.instance.characterSprite[10 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            cpuHead.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.cpuHeadIndex * 18];
        }
    }
    /// <summary>
    /// Same user sprites as Jump_normal_1, and additionally fills cpuBody2 with offset 9 of the CPU
    /// body block.
    /// </summary>
    public void Jump_spin_1()
    {
        if (isUser)
        {
            body.sprite = SpriteChart.instance.characterSprite[15 + GameManager.instance.settingInGame.userBodyIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.userHeadIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[7 + GameManager.instance.settingInGame.userFronthandIndex * 18];

            cpuBody2.sprite = SpriteChart.instance.characterSprite[9 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            cpuBody.sprite = SpriteChart.instance.characterSprite[10 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            cpuHead.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.cpuHeadIndex * 18];
        }
    }
    /// <summary>
    /// Body offset 16 and head offset 3; the fronthand keeps its earlier sprite. The three CPU
    /// renderers get the same frames in all four spin steps.
    /// </summary>
    public void Jump_spin_2()
    {
        if (isUser)
        {
            body.sprite = SpriteChart.instance.characterSprite[16 + GameManager.instance.settingInGame.userBodyIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[3 + GameManager.instance.settingInGame.userHeadIndex * 18];

            cpuBody2.sprite = SpriteChart.instance.characterSprite[9 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            cpuBody.sprite = SpriteChart.instance.characterSprite[10 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            cpuHead.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.cpuHeadIndex * 18];
        }
    }
    /// <summary>
    /// Returns the body and head to offsets 15 and 0, as in Jump_spin_1, without touching the
    /// fronthand.
    /// </summary>
    public void Jump_spin_3()
    {
        if (isUser)
        {
            body.sprite = SpriteChart.instance.characterSprite[15 + GameManager.instance.settingInGame.userBodyIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.userHeadIndex * 18];

            cpuBody2.sprite = SpriteChart.instance.characterSprite[9 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            cpuBody.sprite = SpriteChart.instance.characterSprite[10 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            cpuHead.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.cpuHeadIndex * 18];
        }
    }
    /// <summary>
    /// Body offset 17, the last slot of an 18-sprite block, and head offset 2.
    /// </summary>
    public void Jump_spin_4()
    {
        if (isUser)
        {
            body.sprite = SpriteChart.instance.characterSprite[17 + GameManager.instance.settingInGame.userBodyIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[2 + GameManager.instance.settingInGame.userHeadIndex * 18];

            cpuBody2.sprite = SpriteChart.instance.characterSprite[9 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            cpuBody.sprite = SpriteChart.instance.characterSprite[10 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            cpuHead.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.cpuHeadIndex * 18];
        }
    }

    /// <summary>
    /// The fronthand renderer takes offset 4 of the backhand block (userBackhandIndex or
    /// cpuBackhandIndex), not the fronthand block; with backhand index 1 it gets entry 4 + 18 = 22
    /// and the backhand gets 23.
    /// </summary>
    public void Backstep_1()
    {
        if (isUser)
        {
            head.sprite = SpriteChart.instance.characterSprite[1 + GameManager.instance.settingInGame.userHeadIndex * 18];
            body.sprite = SpriteChart.instance.characterSprite[13 + GameManager.instance.settingInGame.userBodyIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[4 + GameManager.instance.settingInGame.userBackhandIndex * 18];
            backhand.sprite = SpriteChart.instance.characterSprite[5 + GameManager.instance.settingInGame.userBackhandIndex * 18];
        }
        else
        {
            head.sprite = SpriteChart.instance.characterSprite[1 + GameManager.instance.settingInGame.cpuHeadIndex * 18];
            body.sprite = SpriteChart.instance.characterSprite[13 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[4 + GameManager.instance.settingInGame.cpuBackhandIndex * 18];
            backhand.sprite = SpriteChart.instance.characterSprite[5 + GameManager.instance.settingInGame.cpuBackhandIndex * 18];
        }
    }
    /// <summary>
    /// The fronthand renderer shows offset 5 of the backhand block, the same frame Idle_1 gives the
    /// backhand; the body uses offset 15 as in the jumps.
    /// </summary>
    public void Backsteped_1()
    {
        if (isUser)
        {
            body.sprite = SpriteChart.instance.characterSprite[15 + GameManager.instance.settingInGame.userBodyIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.userHeadIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[5 + GameManager.instance.settingInGame.userBackhandIndex * 18];
        }
        else
        {
            body.sprite = SpriteChart.instance.characterSprite[15 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.cpuHeadIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[5 + GameManager.instance.settingInGame.cpuBackhandIndex * 18];
        }

    }
    /// <summary>
    /// Body offset 10, the same slot the jumps read for the opponent's cpuBody; the fronthand
    /// renderer again draws from the backhand block at offset 4.
    /// </summary>
    public void Grapped_out_1()
    {
        if (isUser)
        {
            body.sprite = SpriteChart.instance.characterSprite[10 + GameManager.instance.settingInGame.userBodyIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.userHeadIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[4 + GameManager.instance.settingInGame.userBackhandIndex * 18];
        }
        else
        {
            body.sprite = SpriteChart.instance.characterSprite[10 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.cpuHeadIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[4 + GameManager.instance.settingInGame.cpuBackhandIndex * 18];
        }
    }
    /// <summary>
    /// Makes exactly the same assignments as Grapped_out_1.
    /// </summary>
    public void Grapped_in_1()
    {
        if (isUser)
        {
            body.sprite = SpriteChart.instance.characterSprite[10 + GameManager.instance.settingInGame.userBodyIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.userHeadIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[4 + GameManager.instance.settingInGame.userBackhandIndex * 18];
        }
        else
        {
            body.sprite = SpriteChart.instance.characterSprite[10 + GameManager.instance.settingInGame.cpuBodyIndex * 18];
            head.sprite = SpriteChart.instance.characterSprite[GameManager.instance.settingInGame.cpuHeadIndex * 18];
            fronthand.sprite = SpriteChart.instance.characterSprite[4 + GameManager.instance.settingInGame.cpuBackhandIndex * 18];
        }
    }



}
