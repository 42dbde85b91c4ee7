/*
 * Slides obj vertically with a small state machine that Update drives every frame. OnUI activates
 * obj at local y 1000 and starts MoveDownState, which stops at 0. OffUI starts MoveUpState, which
 * stops at 1000 and deactivates obj. isOn stops OffUI from running twice, and OffUI stays
 * registered with the back-button handler while the panel is open.
 */
using UnityEngine;

public class UI_2 : MonoBehaviour
{
    public GameObject obj;
    private delegate void State();
    private State state;
    private bool isOn;
    /// <summary>
    /// Units per second, so a full 1000-unit slide takes about 0.39 seconds.
    /// </summary>
    private float speed = 2560f;
    // Start is called before the first frame update
    void Start()
    {
        state = NullAction;
    }
    public void OnUI()
    {
        obj.SetActive(true);
        Singleton<UIMainMenu>.Instance.OnMoveDown();      
        obj.transform.localPosition = Vector3.up * 1000;
        OnMoveDown();
        isOn = true;
        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(OffUI);
    }
    public void OffUI()
    {
        if (isOn)
        {
            Singleton<BackButtonActionScript>.Instance.RemovePop(OffUI);
            Singleton<UIMainMenu>.Instance.OnMoveUp();
            OnMoveUp();
            isOn = false;
        }
    }
    void NullAction()
    {
    } 
    void MoveDownState()
    {
        obj.transform.localPosition += Vector3.down * Time.deltaTime * speed;
        if (obj.transform.localPosition.y <= 0)
        {
            // Snap to 0 because the final frame's step can overshoot; the same applies at 1000
            // when moving up.
            obj.transform.localPosition = Vector3.zero;
            state = NullAction;
        }
    }
    void MoveUpState()
    {
        obj.transform.localPosition += Vector3.up * Time.deltaTime * speed;
        if (obj.transform.localPosition.y >= 1000) 
        {
            obj.transform.localPosition = Vector3.up * 1000;
            state = NullAction;
            obj.SetActive(false);
        }
    }

    public void OnMoveUp()
    {
        state = MoveUpState;
    }
    public void OnMoveDown()
    {
        state = MoveDownState;
    }
    // Update is called once per frame
    void Update()
    {
        state();
    }
}
