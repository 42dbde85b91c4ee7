/*
 * Fades the scene in on Start and, when asked, fades out and then loads str_SceneToGo through
 * SceneLoader. FadeOutToNextScene and its skip variant check both flags, so only the first call of
 * either starts a fade-out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadNextScene : MonoBehaviour
{
    public string str_SceneToGo;
    public bool b_UseDelayTime;
    public float f_DelayTime;
    public float f_Timer;
    public bool b_LoadEmptyScene;

    private bool b_isAnimationEnd;
    private bool b_IsSkip;

    private void Start()
    {
        Singleton<FadeCanvas>.Instance.InitFadeCanvas();

        Singleton<FadeCanvas>.Instance.ChangeFadeSpeed(1f);
        Singleton<FadeCanvas>.Instance.PlayFadeIn();
    }

    public void FadeOutToNextScene()
    {
        if (b_IsSkip == false && b_isAnimationEnd == false)
        {
            b_isAnimationEnd = true;
            Singleton<FadeCanvas>.Instance.ChangeFadeSpeed(1f);
            Singleton<FadeCanvas>.Instance.PlayFadeOut_UseFunc(NextScene);
        }
    }

    public void FadeOutToNextScene_Skip()
    {
        if (b_isAnimationEnd == false && b_IsSkip == false)
        {
            b_IsSkip = true;

            Singleton<FadeCanvas>.Instance.ChangeFadeSpeed(1f);
            Singleton<FadeCanvas>.Instance.PlayFadeOut_UseFunc(NextScene);
        }
    }

    public void NextScene()
    {
        // b_LoadEmptyScene chooses loadScene_ToMainMenu over loadScene; the fade canvas is marked
        // finished after the load call.
        if (b_LoadEmptyScene)
        {
            SceneLoader.loadScene_ToMainMenu(str_SceneToGo);
        }
        else
        {
            SceneLoader.loadScene(str_SceneToGo);
        }

        Singleton<FadeCanvas>.Instance.SetFadeOutEnd();
    }


    public void GoNextScene()
    {
        Debug.LogError("zzz");
        // Until b_StartOperation is set, the method invokes itself by name with zero delay and
        // retries later; renaming the method breaks this string-based call.
        if (Singleton<FadeCanvas>.Instance.b_StartOperation)
        {
            if (b_LoadEmptyScene)
            {
                SceneLoader.loadScene_ToMainMenu(str_SceneToGo);
            }
            else
            {
                Debug.LogError("AAA");
                SceneLoader.loadScene(str_SceneToGo);
            }
        }
        else
        {
            Invoke("GoNextScene", 0f);
        }
    }

    private void FadebyDelayTime()
    {

    }
}
