/*
 * Stores a local x/y position for each listed UI object and keeps the object and its stored value
 * in sync, in edit mode as well as play mode. Start centers each object's anchors and pivot and
 * places it at its stored position. On enable, the stored x and y are pushed onto the objects.
 * GetPos and GetPos_Force go the other way, copying each object's current x and y into its stored
 * value.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UI_PositionSet : MonoBehaviour
{
    [Header("PosSet에 GameObject 넣고 active 시키면 위치 알아서 받아옴.")]
    public ItemPos[] PosSet;
    private Vector2 v_half = new Vector2(0.5f, 0.5f);

    void Start()
    {
        for(int a = 0; a < PosSet.Length; a++)
        {
            PosSet[a].obj.anchorMin = v_half;
            PosSet[a].obj.anchorMax = v_half;
            PosSet[a].obj.pivot = v_half;
            // The stored 2D position becomes a Vector3 with z set to 0.
            PosSet[a].obj.localPosition = PosSet[a].pos;
        }
    }
    void OnEnable()
    {
        // Unity calls OnEnable before Start, so on first activation positions are pushed before
        // the anchors are centered.
        SetPos_Force();
    }
    public void GetPos()
    {
        for(int a = 0; a < PosSet.Length; a++)
        {
            // Flagged entries are skipped, so repeat calls keep the first captured values.
            // GetPos_Force ignores the flag but still sets it.
            if(!PosSet[a].b_AfterSetted)
            {
                if(PosSet[a].pos.x != PosSet[a].obj.transform.localPosition.x)
                {
                    PosSet[a].pos.x = PosSet[a].obj.transform.localPosition.x;
                }
                if(PosSet[a].pos.y != PosSet[a].obj.transform.localPosition.y)
                {
                    PosSet[a].pos.y = PosSet[a].obj.transform.localPosition.y;
                }
                PosSet[a].b_AfterSetted = true;
            }
        }
    }
    public void GetPos_Force()
    {
        for (int a = 0; a < PosSet.Length; a++)
        {
            if (PosSet[a].pos.x != PosSet[a].obj.transform.localPosition.x)
            {
                PosSet[a].pos.x = PosSet[a].obj.transform.localPosition.x;
            }
            if (PosSet[a].pos.y != PosSet[a].obj.transform.localPosition.y)
            {
                PosSet[a].pos.y = PosSet[a].obj.transform.localPosition.y;
            }
            PosSet[a].b_AfterSetted = true;
        }
    }
    public void SetPos_Force()
    {
        for (int a = 0; a < PosSet.Length; a++)
        {
            if (PosSet[a].obj.transform.localPosition.x != PosSet[a].pos.x)
            {
                // Building the vector from two components resets z to 0 whenever either axis
                // differs.
                PosSet[a].obj.transform.localPosition = new Vector3(PosSet[a].pos.x, PosSet[a].obj.transform.localPosition.y);
            }
            if (PosSet[a].obj.transform.localPosition.y != PosSet[a].pos.y)
            {
                PosSet[a].obj.transform.localPosition = new Vector3(PosSet[a].obj.transform.localPosition.x, PosSet[a].pos.y);
            }
        }
    }
}
