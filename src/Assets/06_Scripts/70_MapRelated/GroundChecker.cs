/*
 * Works out what a trigger collider is standing on from the layer and tag of the colliders that
 * overlap it, and publishes the result as public flags for other components to read.
 * OnTriggerStay2D picks one collider into col, and can skip player layers when b_DoNotCheckPlayer
 * is set. It then maps that collider's layer and tag to b_isOnGround, n_GroundType, b_isOnMonster
 * and CurrentAttached. OnTriggerExit2D resets that state only when the collider leaving is the one
 * held in col, and the main checker can turn a pass-through platform solid once it is above it.
 * Monster contact is tracked on its own and is cleared on any monster exit.
 */
using UnityEngine;

public class GroundChecker : MonoBehaviour
{
    /// <summary>
    /// The collider last chosen for classification; the exit handler compares against it, so only
    /// leaving this exact collider resets the ground state.
    /// </summary>
    public Collider2D col;
    public Collider2D CurrentAttached;
    public bool b_DoNotCheckPlayer;
    public bool b_isOnGround;
    /// <summary>
    /// Codes as assigned below: 0 none, 1 Ground, 2 Stair, 3 Water, 4 Platformer_NonPass, 5
    /// Platformer_Pass (reported as not on ground), 6 anything on the Object layer.
    /// </summary>
    public int n_GroundType; //땅 = 1 , 계단 = 2, 물 = 3 , 을위 =4, 을밑 =5 , 오브젝트
    public bool b_isOnMonster;
    public bool b_isMainChecker;

    /// <summary>
    /// True when the latest stay callback came from a player-layer collider while player checking
    /// is off; the exit handler reads it to decide whether to reset the ground state.
    /// </summary>
    public bool b_PlayerinWhenNotCheckPlayer;

    private void Start()
    {
        isOnground(false);
        n_GroundType = 0;
        b_isOnMonster = false;

    }

    private void OnTriggerStay2D(Collider2D collision)
    {

        // With b_DoNotCheckPlayer set, player colliders only raise a flag and leave col unchanged,
        // so the classification below runs again on whatever non-player collider was held last.
        if(b_DoNotCheckPlayer)
        {
            if (LayerController.IsSameLayer(collision.gameObject, "Player_Physics") ||
                        LayerController.IsSameLayer(collision.gameObject, "Player_Physics_Evade") ||
                        LayerController.IsSameLayer(collision.gameObject, "Player_Hit") ||
                        LayerController.IsSameLayer(collision.gameObject, "Player_Operator"))
            {
                b_PlayerinWhenNotCheckPlayer = true;
            }
            else
            {
                col = collision;
                b_PlayerinWhenNotCheckPlayer = false;
            }
        }
        else
        {
            b_PlayerinWhenNotCheckPlayer = false;
            col = collision;

        }


        if (collision == null)
        {
            col = null;
        }


        // col stays null until the first non-player collider stays, so all ground state is cleared
        // here.
        if (col == null)
        {
            isOnground(false);
            n_GroundType = 0;
            SetCurrentAttachedNull();
        }
        else
        {
            //Platform layer 에서 체크됨
            if (LayerController.IsSameLayer(col.gameObject, "Platform"))
            {
                //땅
                if (col.CompareTag("Ground"))
                {
                    // Plain ground does not set CurrentAttached, so it keeps whatever was attached
                    // before.
                    isOnground(true);
                    n_GroundType = 1;
                }
                //계단
                else if (col.CompareTag("Stair"))
                {

                    CurrentAttached = col;
                    isOnground(true);
                    n_GroundType = 2;
                }

                //물
                else if (col.CompareTag("Water"))
                {

                    CurrentAttached = col;
                    isOnground(true);
                    n_GroundType = 3;
                }
                //을위
                else if (col.CompareTag("Platformer_NonPass"))
                {

                    CurrentAttached = col;
                    isOnground(true);
                    n_GroundType = 4;
                }
                //을밑
                else if (col.CompareTag("Platformer_Pass"))
                {
                    // Platformer_Pass is recorded as type 5 but leaves b_isOnGround false, so this
                    // surface does not count as footing.
                    CurrentAttached = col;
                    isOnground(false);
                    n_GroundType = 5;
                }
                else
                {
                    SetCurrentAttachedNull();
                    isOnground(false);
                    n_GroundType = 0;
                }
            }
            //오브젝트 layer에서 체크됨
            else if (LayerController.IsSameLayer(col.gameObject, "Object"))
            {
                isOnground(true);
                CurrentAttached = col;
                n_GroundType = 6;
            }

            //Monster layer에서 체크됨
            else if (LayerController.IsSameLayer(col.gameObject, "Monster_Physics") || 
                        LayerController.IsSameLayer(col.gameObject, "Monster_Physics_Evade"))
            {
                // A monster underfoot leaves n_GroundType as it was and is reported through
                // b_isOnMonster; during stay, only the fallback branch below clears that flag.
                isOnground(false);
                b_isOnMonster = true;
                CurrentAttached = col;

            }

            //예외처리
            else
            {
                b_isOnMonster = false;
                SetCurrentAttachedNull();
                isOnground(false);
                n_GroundType = 0;
            }

        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Several colliders can overlap at once, and only col drives the state, so the exits of
        // other colliders do not touch the ground flags.
        if (col == collision)
        {
            if (LayerController.IsSameLayer(collision.gameObject, "Object"))
            {
                //Nonpass 에서 빠짐
                isOnground(false);
                n_GroundType = 0;
            }

            //플랫폼 layer에서 체크됨
            else if (LayerController.IsSameLayer(collision.gameObject, "Platform"))
            {
                //Nonpass 에서 오브젝트로 들어오면서 나오는 상황 , nonpass에서 그냥 나오는 상황
                if (!b_DoNotCheckPlayer)
                {
                    isOnground(false);
                    n_GroundType = 0;
                }
                else
                {
                    if(!b_PlayerinWhenNotCheckPlayer) // when i Dont check Player && Player does not enter , but Exit something
                    {     
                        isOnground(false);
                        n_GroundType = 0;
                    }
                }
                
            }
            //Pass 에서 체크됨
            else if(LayerController.IsSameLayer(collision.gameObject, "Platform_PlayerPass"))
            {
                //일정높이 밑으로 내려가면, layer바꿈
                if (b_isMainChecker)
                {
                    // Once the main checker is more than 0.5 units above the platform's origin,
                    // the platform is made solid through the Platform layer and the NonPass tag.
                    // For example, a checker at y 3.0 against a platform at y 2.3 qualifies, since
                    // 3.0 > 2.8.
                    if (this.transform.position.y > col.transform.position.y + 0.5f)
                    {
                        LayerController.ChangeLayer(col.gameObject, "Platform");
                        StringTagManager.ChangeTag(col.gameObject, "Platformer_NonPass");
                    }
                }
                isOnground(false);
                n_GroundType = 0;

            }



            // Dropping col lets the next stay callback choose a fresh collider.
            col = null;
            SetCurrentAttachedNull();
        }



        // 몬스터 피격체에서 밖으로 나가면,
        if (LayerController.IsSameLayer(collision.gameObject, "Monster_Physics") ||
            LayerController.IsSameLayer(collision.gameObject, "Monster_Physics_Evade"))
        {
            // This check does not depend on col, so leaving any monster collider clears both the
            // monster flag and the attachment.
            b_isOnMonster = false;
            SetCurrentAttachedNull();
        }
    }

    void isOnground(bool _TF)
    {
        b_isOnGround = _TF;
    }

    void SetCurrentAttachedNull()
    {
        CurrentAttached = null;
    }
}
