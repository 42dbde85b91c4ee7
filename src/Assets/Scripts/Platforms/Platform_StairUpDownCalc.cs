/*
 * Switches a stair platform's physics layer so the player passes through it from below and stands
 * on it from above. Each frame it checks whether the player's first ground checker lies
 * horizontally between the stair's start and end points. If so it places StairPoint on the slope
 * line under the player, using the rise per run from Start. The layer becomes "Platform" only when
 * the checker is high enough above StairPoint and the player is not rising or down-jumping;
 * otherwise it is "Platform_PlayerPass".
 */
using UnityEngine;

public class Platform_StairUpDownCalc : MonoBehaviour
{
    public Platform_Base platformbase;

    public Transform StairStartPos;
    public Transform StairEndPos;
    public GameObject StairPoint;
    public float f_Length;
    public float f_Height;
    public float f_LDivH;
    public float f_TmpX;

    public bool b_PlayerInArea;

    private void Start()
    {
        f_Length = Mathf.Abs(StairEndPos.position.x - StairStartPos.position.x);
        f_Height = Mathf.Abs(StairEndPos.position.y - StairStartPos.position.y);
        // Rise per unit of run; e.g. start (0,0) and end (4,2) give 0.5.
        f_LDivH = f_Height / f_Length;
    }

    private void Update()
    {
        if (CustomMath.AisBiggerThanB(Singleton<PlayerBase>.Instance._Mover.Tr_GroundChecker[0].position.x, StairStartPos.position.x)) //startpos 에서 x 보다 큼
        {
            if (CustomMath.AisBiggerThanB(StairEndPos.position.x, Singleton<PlayerBase>.Instance._Mover.Tr_GroundChecker[0].position.x)) //endpos 에서 x 보다 큼
            {
                b_PlayerInArea = true;
                // Horizontal offset from the start; e.g. start (1,0), player x 3 and ratio 0.5 put
                // StairPoint at y 1 minus half the platform's y scale.
                f_TmpX = Singleton<PlayerBase>.Instance._Mover.Tr_GroundChecker[0].position.x - StairStartPos.position.x;
                StairPoint.transform.position = new Vector2(Singleton<PlayerBase>.Instance._Mover._GroundChecker[0].transform.position.x, StairStartPos.position.y + f_TmpX * f_LDivH - platformbase.transform.localScale.y * 0.5f);
            }
            else
            {
                b_PlayerInArea = false;
                f_TmpX = 0;
                // Outside the span StairPoint is parked at the origin.
                StairPoint.transform.position = Vector2.zero;
            }
        }
        else
        {
            b_PlayerInArea = false;
            f_TmpX = 0;
            StairPoint.transform.position = Vector2.zero;
        }

        if (b_PlayerInArea)
        {
            // Only Stair-type platforms change layer by player state; other types inside the span
            // keep their current layer.
            if (platformbase.PlaformType == E_PlatformType.Stair)
            {
                if (Singleton<PlayerBase>.Instance._Mover.b_isJumping)
                {
                    // A rising jump always passes through so the player is not stopped from below.
                    LayerController.ChangeLayer(this.gameObject, "Platform_PlayerPass");
                }
                else if (Singleton<PlayerBase>.Instance._Mover.b_isDownJumping)
                {
                    // A down-jump passes through only until b_AfterDownJump is set.
                    if (!Singleton<PlayerBase>.Instance._Mover.b_AfterDownJump)
                    {
                        LayerController.ChangeLayer(this.gameObject, "Platform_PlayerPass");
                    }
                }
                else if (Singleton<PlayerBase>.Instance._Mover.b_isFalling)
                {
                    if (Singleton<PlayerBase>.Instance._Mover.b_isDownJumping && Singleton<PlayerBase>.Instance.b_Keypressed_DownArrow)
                    {
                        LayerController.ChangeLayer(this.gameObject, "Platform_PlayerPass");
                    }
                    else if (CustomMath.AisBiggerThanB(Singleton<PlayerBase>.Instance._Mover.Tr_GroundChecker[0].transform.position.y + Singleton<PlayerBase>.Instance._Mover.Tr_GroundChecker[0].transform.localScale.y + this.transform.localScale.y * 0.5f, StairPoint.transform.position.y + this.transform.localScale.y * 0.5f))
                    {
                        LayerController.ChangeLayer(this.gameObject, "Platform");
                    }
                    else
                    {
                        LayerController.ChangeLayer(this.gameObject, "Platform_PlayerPass");
                    }
                }
                else //착지한 상태
                {
                    // A landed player is kept on the stair only while their checker is above the
                    // slope point.
                    if(CustomMath.AisBiggerThanB(Singleton<PlayerBase>.Instance._Mover.Tr_GroundChecker[0].transform.position.y + Singleton<PlayerBase>.Instance._Mover.Tr_GroundChecker[0].transform.localScale.y + this.transform.localScale.y * 0.5f, StairPoint.transform.position.y + this.transform.localScale.y * 0.5f))
                    {
                        LayerController.ChangeLayer(this.gameObject, "Platform");
                    }
                    else
                    {
                        LayerController.ChangeLayer(this.gameObject, "Platform_PlayerPass");
                    }
                }
            }
        }
        else
        {
            // Out of the span the stair is always passable.
            LayerController.ChangeLayer(this.gameObject, "Platform_PlayerPass");
        }
    }
}
