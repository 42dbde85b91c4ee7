/*
 * Zooms the view by moving ProCamera2D's transform along z once per frame. Zooming in adds
 * f_ZoomInSpeed until z reaches f_EndMinSize, and zooming out subtracts f_ZoomOutSpeed until z
 * reaches f_EndMaxSize; at that point z is snapped to the end value and the flag is cleared.
 * Zooming in takes precedence when both flags are set. The stop-interface methods register with
 * StopManager and pause only the timer accumulation.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class Event_ZoomInOut : MonoBehaviour, StopInterface
{
    private bool isStopUI;
    private float timer;
    private int stoptime = 1;
    public bool b_IsZoomIn;
    [Tooltip("0.1 ~ 0.5 추천")]
    public float f_ZoomInSpeed;
    [Tooltip("-20 ~ -15 사이 추천")]
    public float f_EndMinSize;

    public bool b_IsZoomOut;
    [Tooltip("0.1 ~ 0.5 추천")]
    public float f_ZoomOutSpeed;
    [Tooltip("기본값이 -20임 더 낮은 값 하면 맵 밖이 보일 수가 있으니 상황 잘 봐가면서")]
    public float f_EndMaxSize = -20.0f;
    float OriginalZ = -20.0f;
    
    void Update()
    {
        if (b_IsZoomIn)
        {
            
            // The step is a fixed amount per frame with no delta time, so the zoom duration
            // depends on frame rate. For example, from -20 toward -15 at 0.5 per frame takes ten
            // frames before the snap.
            if (CustomMath.AisBiggerThanB(f_EndMinSize, Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position.z))
            {
                Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position = new Vector3(Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position.x,
                    Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position.y,
                    Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position.z + f_ZoomInSpeed);
            }
            else
            {
                b_IsZoomIn = false;
                Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position = new Vector3(Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position.x,
                    Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position.y, f_EndMinSize);
            }
            // stoptime 0 freezes this timer, but the camera movement above is not scaled by it.
            timer += Time.deltaTime * stoptime * Time.timeScale;
        }
        else if (b_IsZoomOut)
        {
            // Zooming out moves z down toward f_EndMaxSize; a value below -20 moves the camera
            // farther back than the default distance.
            if (CustomMath.AisBiggerThanB(Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position.z, f_EndMaxSize ))
            {
                Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position = new Vector3(Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position.x,
                    Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position.y,
                    Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position.z - f_ZoomOutSpeed);
            }
            else
            {
                b_IsZoomOut = false;
                Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position = new Vector3(Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position.x,
                    Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.transform.position.y, f_EndMaxSize);
            }
            timer += Time.deltaTime * stoptime * Time.timeScale;
        }
    }

    /// <summary>
    /// The timer is reset when a zoom starts. Starting a zoom does not clear the opposite flag.
    /// </summary>
    public void StartZoomIn()
    { 
        timer = 0.0f;
        b_IsZoomIn = true;
    }

    public void StartZoomOut()
    {
        timer = 0.0f;
        b_IsZoomOut = true;
    }

    /// <summary>
    /// Registers this component so that StopManager can call StopObject and Resume on it.
    /// </summary>
    public void SetStopInterFace()
    {
        Singleton<StopManager>.Instance.AddStopInterface(this);
    }
    public void StopObject()
    {
        isStopUI = true;
        stoptime = 0;
    }
    public void Resume()
    {
        isStopUI = false;
        stoptime = 1;
    }
}
