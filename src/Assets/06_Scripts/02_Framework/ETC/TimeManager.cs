using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XInputDotNetPure;
using System.Runtime.InteropServices; //DLL

//Time Manager 에 Stop 인터페이스를 나누어 놓았으나, 추후 이번 프로젝트의 수정이 불가피할 경우
//처리하기 쉽도록 계속 Manager객체에 추가시킨다.
public class TimeManager : Singleton<TimeManager>
{
    /// <summary>
    /// Handle of the pending timeScale reset; holds at most one at a time.
    /// </summary>
    Coroutine _CoroutineTimeScaleReset = null;

    [ExecuteInEditMode]
    void DebugInput()
    {
      
        
    }


    public void StopTimeScale()
    {
        Singleton<StopManager>.Instance.StopALL();

    }
    
    public void ResumePlay()
    {

        //static에서 Stop 일 경우
        Singleton<StopManager>.Instance.ResumeALL();



    }
    public void PlayTimeScale(float f_TimeScale)
    {
        Time.timeScale = f_TimeScale;
    }

    //이미 실행 중인 Coroutine은 멈추고 새로 시작한다.
    public void PlayTimeSlowEffect(float _timeScale, float _realDelay)
    {
        Time.timeScale = _timeScale;
        // Cancel the pending reset so an earlier, shorter effect cannot set the scale back to 1
        // partway through this one.
        if (_CoroutineTimeScaleReset != null)
        {
            StopCoroutine(_CoroutineTimeScaleReset);
        }
        _CoroutineTimeScaleReset = StartCoroutine(PlayTimeScaleReset(_realDelay));

    }

 
    IEnumerator PlayTimeScaleReset(float _realDelay)
    {
        // Wait in real time, so a slowed or zero timeScale neither stretches nor freezes the delay
        // before the reset.
        yield return new WaitForSecondsRealtime(_realDelay);

        Time.timeScale = 1f;

    }

}
