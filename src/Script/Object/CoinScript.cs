/*
 * Handles a dropped pickup that is either a coin or an HP/MP restore item and is reused through
 * ObjectPooler_DropItem. Each OnEnable launches it with a random sideways force and keeps it on
 * the Monster_Evade layer until f_GetableTime passes, then moves it to Coin. OnDisable resets the
 * launch force and gravity for the next reuse. While magnetized, FixedUpdate pulls it toward the
 * player, and touching ground type 5 sinks it and pools it a second later.
 */
using UnityEngine;
using FMODUnity;
public class CoinScript : MonoBehaviour
{
    public float f_OriginalGravity = 2f;
    public Rigidbody2D _rb;
    public CircleCollider2D col;
    public GroundRayCastScript groundraycast;
    public Renderer rend;

    [Header("공통")]
    public Vector2 v_AddForce;
    
    public Vector2 v_Origin;

    public string str_SFX_DropLoc,str_SFX_GetLoc;

    [Header("변수")]
    public int n_Price;
    public float f_GetableTime; // 몇초 후에 플레이어가 먹을 수 있나
    public float f_MagneticSpeed; // 플레이어에게 날아가는 속도

    [Header("상태")]
    public bool b_isRestore; // 기본은 코인. 체력 회복용
    public bool b_isMagneticed;

    [Header("Restore 전용")]
    public int n_HP;
    public int n_MP;

    public Platform_Base tmpplatform;
    // Start is called before the first frame update
    void Start()
    {
        // v_Origin holds the force that OnDisable copies back, so each reuse randomizes from it
        // rather than from the previous random result.
        v_Origin = v_AddForce;
    }

    void FixedUpdate()
    {
        if(b_isMagneticed)
        {
            MoveToPlayer();
        }

        if(groundraycast != null)
        {
            if(groundraycast.isGround)
            {
                if(groundraycast.n_GroundType == 5)
                {
                    RemoveCoinAtWater();
                }
            }
        }
    }
    private void OnEnable() 
    {
        col.isTrigger = false;
        rend.sortingOrder = 0;
        if(f_MagneticSpeed <= 0)
        {
            f_MagneticSpeed = 7.5f;
        }
        // For x = 3 the launch x becomes a random value between -3 and 3, so the pickup may fly
        // either way.
        v_AddForce.x = RandXForce(v_AddForce.x);
        _rb.AddForce(v_AddForce);
        
        SetLayerToMonEvade();

        Invoke("SetLayerToCoin", f_GetableTime);

        b_isMagneticed = false;

        if(b_isRestore)
        {
            StartMoveToPlayer(); // 체력 회복은 Magneticed 시작하고 누워있어야함.
        }

        // This runs after StartMoveToPlayer, so a restore item keeps its normal gravity while it
        // is pulled.
        _rb.gravityScale = f_OriginalGravity;
    }

    private void OnDisable() 
    {
        v_AddForce = v_Origin;

        b_isMagneticed = false;

        _rb.gravityScale = f_OriginalGravity;
    }

    public void GetCoin()
    {
        if(b_isRestore)
        {
            Singleton<PlayerBase>.Instance._Status.AddCurrentHP(n_HP);
            Singleton<PlayerBase>.Instance._Status.AddCurMPbyObject(n_MP);
            
            RuntimeManager.PlayOneShot("event:/SFX/UI_MENU/sfx_recovery_hp_get", gameObject.transform.position);
        }

        else
        {
            Singleton<PlayerBase>.Instance._Status.AddCurrentCoin(n_Price);
        }

        Singleton<ObjectPooler_DropItem>.Instance.PoolObject(gameObject);
    }

    public void StartMoveToPlayer()
    {
        b_isMagneticed = true;

        // 좀더 잘 날아가도록 중력 0
        _rb.gravityScale = 0;
    }

    public void MoveToPlayer()
    {
        // The blend factor is deltaTime × (f_MagneticSpeed + 1). At 0.02 s and 7.5 that is 0.17,
        // so each step closes 17% of the remaining gap and the pickup slows as it nears the
        // player.
        transform.position = Vector3.Lerp(transform.position, Singleton<PlayerBase>.Instance.transform.position, Time.deltaTime * f_MagneticSpeed + Time.deltaTime);
    }

    public float RandXForce(float f_Angle)
    {
        float fReturn;

        fReturn = Random.RandomRange(-f_Angle,f_Angle);

        return fReturn;
    }

    void SetLayerToMonEvade()
    {
        gameObject.layer = LayerMask.NameToLayer("Monster_Evade");
    }

    void SetLayerToCoin()
    {
        gameObject.layer = LayerMask.NameToLayer("Coin");
    }

    void RemoveCoinAtWater()
    {
        col.isTrigger = true;
        rend.sortingOrder = -30;
        // FixedUpdate calls this on every step while the pickup is grounded on water, and this
        // guard keeps it from queuing more than one removal.
        if(!IsInvoking("RemoveInvoker"))
        {
            Invoke("RemoveInvoker",1f);
        }
    }

    void RemoveInvoker()
    {
        Singleton<ObjectPooler_DropItem>.Instance.PoolObject(gameObject);
        rend.sortingOrder = 0;
    }
}
