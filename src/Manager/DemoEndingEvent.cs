/*
 * On load, hides the player if one exists and switches off all status UI.
 */
using UnityEngine;

public class DemoEndingEvent : MonoBehaviour
{
    void Awake()
    {
        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<PlayerBase>.Instance.gameObject.SetActive(false);
        }
        Singleton<StatusUI>.Instance.OffAll();
    }

}
