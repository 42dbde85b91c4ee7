/*
 * Drives a full-screen black image for scene transitions: a fade-out takes its alpha from 0 to 1
 * and a fade-in from 1 to 0, with tempTime advancing by speed times frame time, so a speed of 3
 * lasts about a third of a second. Each kind of fade can carry a callback that runs once when the
 * fade finishes and is then cleared. b_StartOperation goes false when a fade-out starts and true
 * when a fade-in ends, and other scripts gate input on it. The canvas sorting order is raised
 * while fading and set to -10 afterwards, and the speeds return to OriginalFadeSpeed after every
 * fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeCanvas : Singleton<FadeCanvas>
{
    public Image FadeImage;
    public Canvas _Canvas;

    public float OriginalFadeSpeed = 3f;
    public float FadeInSpeed = 3f;
    public float FadeOutSpeed = 3f;
    private float tempTime;

    private bool _FadeOut;
    private bool _FadeIn;

    private float Fadetemp;

    public bool b_StartOperation;

    public float f_UpperAlpha = 0.95f;
    public float f_DownerAlpha = 0.05f;

    /// <summary>
    /// True while a delayed fade-in waits in FadeDelay; every fade-in request is ignored until that
    /// fade-in starts.
    /// </summary>
    private bool fadeInCoroutineCall;

    public delegate void BlackOutFunction();
    private BlackOutFunction blackOut;
    private BlackOutFunction fadeInEndFunc;

    private float DelayTime = 0.001f;

    void Update()
    {
        if (_FadeOut)
        {
            tempTime += FadeOutSpeed * Time.deltaTime;
            // Ending forces exact black because tempTime overshoots 1. Example: a speed of 3 at 60
            // frames per second adds 0.05 a frame and finishes on the 21st frame.
            if (tempTime > 1)
            {
                _FadeOut = false;
                FadeImage.color = Color.black;
                tempTime = 0;
                ChangeSort(-10);
                ChangeFadeSpeedToOriginal();
                if (blackOut != null)
                {
                    blackOut();
                    blackOut = null;
                }
            }
            else
            {
                // Clear plus black times tempTime gives RGB 0 with an alpha equal to tempTime.
                FadeImage.color = Color.clear + Color.black * tempTime;
            }
        }
        else if (_FadeIn)
        {
            tempTime += FadeInSpeed * Time.deltaTime;

            if (tempTime > 1)
            {
                _FadeIn = false;
                FadeImage.color = Color.clear;
                tempTime = 0;
                ChangeSort(-10);
                ChangeFadeSpeedToOriginal();
                b_StartOperation = true;
                if (fadeInEndFunc != null)
                {
                    fadeInEndFunc();
                    fadeInEndFunc = null;
                }
            }
            else
            {
                // Alpha here is 1 minus tempTime.
                FadeImage.color = Color.black - Color.black * tempTime;
            }
        }

    }

    /// <summary>
    /// Cancels either fade without touching the image colour, the sorting order or the stored
    /// callbacks.
    /// </summary>
    public void StopFadeOut()
    {
        _FadeOut = false;
        _FadeIn = false;
        tempTime = 0;
    }

    /// <summary>
    /// Also clears b_StartOperation, so gated input stays off until the next fade-in completes.
    /// </summary>
    public void InitFadeCanvas()
    {
        _FadeOut = false;
        _FadeIn = false;
        tempTime = 0;
        b_StartOperation = false;
    }

    /// <summary>
    /// A delayed fade-in that is still waiting counts as idle here.
    /// </summary>
    public bool CheckIsNonAction()
    {
        if (_FadeOut == true || _FadeIn == true)
        {
            return false;
        }
        return true;
    }

    public void ChangeFadeSpeed(float f_SpeedChangeTo)
    {
        FadeInSpeed = f_SpeedChangeTo;
        FadeOutSpeed = f_SpeedChangeTo;
    }

    public void ChangeFadeSpeedToOriginal()
    {
        ChangeFadeSpeed(OriginalFadeSpeed);
    }


    public void PlayFadeIn()
    {
        // Starts from full black whatever the current alpha; a fade-out in progress is abandoned
        // without running its callback.
        if (_FadeIn == false && fadeInCoroutineCall == false)
        {
            fadeInEndFunc = null;
            tempTime = 0;
            _FadeOut = false;
            _FadeIn = true;
            FadeImage.color = Color.black;
            ChangeSort(10);
        }
    }

    public void PlayFadeIn_Usefunc(BlackOutFunction _func)
    {
        if (_FadeIn == false && fadeInCoroutineCall == false)
        {
            fadeInEndFunc = _func;
            tempTime = 0;
            _FadeOut = false;
            _FadeIn = true;
            FadeImage.color = Color.black;
            ChangeSort(10);
        }
    }

    /// <summary>
    /// The screen goes black and moves above other canvases at once; the fade itself begins after
    /// _delay seconds of scaled time in FadeDelay.
    /// </summary>
    public void PlayerFadeInDelay_UseFunc(BlackOutFunction _func, float _delay)
    {
        if (_FadeIn == false && fadeInCoroutineCall == false)
        {
            fadeInCoroutineCall = true;
            fadeInEndFunc = _func;
            DelayTime = _delay;
            FadeImage.color = Color.black;
            ChangeSort(10);
            StartCoroutine(FadeDelay());
        }
    }

    IEnumerator FadeDelay()
    {
        yield return new WaitForSeconds(DelayTime);
        if (_FadeIn == false)
        {
            fadeInCoroutineCall = false;
            tempTime = 0;
            _FadeOut = false;
            _FadeIn = true;
            FadeImage.color = Color.black;
            ChangeSort(10);
        }
    }


    public void PlayFadeOut()
    {
        // Sort order 100 puts the fade-out above the 10 used by fade-ins; any callback from an
        // earlier request is dropped.
        if (_FadeOut == false)
        {
            UnityEngine.Debug.LogError("FadeOut");
            tempTime = 0;
            _FadeIn = false;
            b_StartOperation = false;
            _FadeOut = true;
            FadeImage.color = Color.clear;
            ChangeSort(100);
            blackOut = null;
        }
    }

    public void PlayFadeOut_UseFunc(BlackOutFunction _func)
    {
        if (_FadeOut == false)
        {
            tempTime = 0;
            _FadeIn = false;
            b_StartOperation = false;
            _FadeOut = true;
            FadeImage.color = Color.clear;
            ChangeSort(100);
            blackOut = _func;
        }
    }

    public void ChangeSort(int _sort)
    {
        if (_Canvas)
        {
            _Canvas.sortingOrder = _sort;
        }
    }

    /// <summary>
    /// Resets progress to 0 and shows black without changing which fade is running, so a running
    /// fade restarts its progress from the beginning.
    /// </summary>
    public void SetFadeOutEnd()
    {
        tempTime = 0;
        FadeImage.color = Color.black;
    }

}
