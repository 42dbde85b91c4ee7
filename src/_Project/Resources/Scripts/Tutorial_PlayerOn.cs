/*
 * Each frame, shows at most one tutorial hint object depending on the player. Nothing is shown
 * unless the player is inside the finder's area and the Spirit ability is enabled. Otherwise the
 * Aide player sees the Aide hint, or the grab hint instead when carrying an object and that hint
 * is assigned. Any other player type sees the Areum hint.
 */
using UnityEngine;

public class Tutorial_PlayerOn : MonoBehaviour
{
    public GameObject Tutorial_Areum;
    public GameObject Tutorial_Aide;
    public GameObject Tutorial_AideGrab;

    public PlayerFinder finder;

    // Start is called before the first frame update
    void Start()
    {
        PlayerOnOperation();
    }

    // Update is called once per frame
    void Update()
    {
        PlayerOnOperation();
    }

    /// <summary>
    /// Tutorial_AideGrab is optional and null-checked; the other two hints are used without a
    /// check.
    /// </summary>
    public void OffAll()
    {
        Tutorial_Areum.SetActive(false);
        Tutorial_Aide.SetActive(false);

        if (Tutorial_AideGrab != null)
            Tutorial_AideGrab.SetActive(false);
    }

    void PlayerOnOperation()
    {
        // if Enabled skill, command

        if (finder.b_isPlayerOn && Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[(int)STATUS.Spirit].b_Enabled)
        {
            if (Singleton<PlayerBase>.Instance._Mover.playertype == PlayerMover.PlayerType.Aide)
            {
                OffAll();

                Tutorial_Aide.SetActive(true);

                if (Singleton<PlayerBase>.Instance._Mover.b_isCarryingObject && Tutorial_AideGrab != null)
                {
                    // Clears the Aide hint just shown, so only the grab hint remains.
                    OffAll();

                    Tutorial_AideGrab.SetActive(true);
                }
            }
            else
            {
                OffAll();

                Tutorial_Areum.SetActive(true);
            }
        }
        else
        {
            OffAll();
        }
    }
}
