using UnityEngine;

// 켜지면 정해진 시간 뒤 스스로 꺼진다 (점프 잔상 등).
public class AutoOnOff : MonoBehaviour
{
    public float f_OnTime = 0.5f;

    public void OnObject()
    {
        gameObject.SetActive(true);
        CancelInvoke("OffObject");
        Invoke("OffObject", f_OnTime);
    }

    public void OffObject()
    {
        gameObject.SetActive(false);
    }
}
