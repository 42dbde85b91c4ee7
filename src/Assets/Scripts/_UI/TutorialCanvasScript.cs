using UnityEngine;

// 튜토리얼/보상 팝업 창: 끝날 때 부를 함수와 함께 켜졌으면 확인이나 취소 키로 닫는다 (아니면 켠 쪽이 닫는다).
public class TutorialCanvasScript : MonoBehaviour
{
    public delegate void CanvasEndFunction();

    public GameObject obj_Canvas;
    public bool b_isOn;
    private int n_OpenFrame;
    private CanvasEndFunction canvasEndFunc;

    public void OnCanvas()
    {
        canvasEndFunc = null;
        obj_Canvas.SetActive(true);
        b_isOn = true;
        n_OpenFrame = Time.frameCount;
    }

    public void OnCanvasToNPC(CanvasEndFunction _func)
    {
        OnCanvas();
        canvasEndFunc = _func;
    }

    public void OffCanvas()
    {
        obj_Canvas.SetActive(false);
        b_isOn = false;

        if (canvasEndFunc != null)
        {
            CanvasEndFunction _func = canvasEndFunc;
            canvasEndFunc = null;
            _func();
        }
    }

    void Update()
    {
        // 연 프레임의 키 입력으로 바로 닫히지 않게
        if (b_isOn && canvasEndFunc != null && Time.frameCount > n_OpenFrame && (KeyMappingManager.InputPositive_Down() || KeyMappingManager.InputCancel_Down()))
        {
            OffCanvas();
        }
    }
}
