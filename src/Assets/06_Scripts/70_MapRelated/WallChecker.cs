using UnityEngine;

/// <summary>
/// Trigger flags for wall, monster and obstacle contact. A flag is set during stay and cleared by
/// the exit of any matching collider, not counted per collider.
/// </summary>
public class WallChecker : MonoBehaviour
{
    public bool b_isOnWall;
    public bool b_isOnMonster;
    public bool b_isOnObstacle;

    public Collider2D CurrentCol;

    



    private void Start()
    {
        b_isOnMonster = false;
        b_isOnObstacle = false;
        b_isOnWall = false;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Colliders matched by IsAttachedPlayerHit are skipped entirely and set neither CurrentCol
        // nor any flag.
        if (LayerController.IsAttachedPlayerHit(collision.gameObject))
        {
            return;
        }


        // Holds the last collider seen this frame. One collider may set several flags below.
        CurrentCol = collision;

        //Platform layer에 있으면서, Ground Tag가 붙어있으면 wall
        if (LayerController.IsSameLayer(collision.gameObject, "Platform") && collision.CompareTag("Ground"))
        {
            b_isOnWall = true;
        }

        //ObjMon_Hit or Monster_Evade 와 접촉 --> 움직이지 못함.
        if (LayerController.IsSameLayer(collision.gameObject, "ObjMon_Hit") || LayerController.IsSameLayer(collision.gameObject, "Monster_Evade"))
        {
            b_isOnMonster = true;
        }

        //don't pass through obstacle bullet
        if (LayerController.IsSameLayer(collision.gameObject, "Obstacle"))
        {
            b_isOnObstacle = true;
        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Cleared on any exit, even while another collider still overlaps. The next stay frame
        // restores it.
        CurrentCol = null;

        //Platform layer에 있으면서, Ground Tag가 붙어있으면 Wall
        if (LayerController.IsSameLayer(collision.gameObject, "Platform") && collision.CompareTag("Ground"))
        {
            b_isOnWall = false;
        }

        //ObjMon_Hit or Monster_Evade 와 접촉 풀림 --> 움직일 수 있게됨.
        if (LayerController.IsSameLayer(collision.gameObject, "ObjMon_Hit") || LayerController.IsSameLayer(collision.gameObject, "Monster_Evade"))
        {
            b_isOnMonster = false;
        }

        //don't pass through obstacle bullet
        if (LayerController.IsSameLayer(collision.gameObject, "Obstacle"))
        {
            b_isOnObstacle = false;
        }
    }




}
