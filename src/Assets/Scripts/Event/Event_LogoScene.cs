/*
 * On enable, waits for the loader's f_DelayTime and then starts a fade-out, passing the loader's
 * NextScene as the callback run by the fade.
 */
using UnityEngine;

public class Event_LogoScene : MonoBehaviour
{
    public LoadNextScene loadnextscene;

    void OnEnable()
    {
        Invoke("NextScene", loadnextscene.f_DelayTime);
    }

    public void NextScene()
    {
        Singleton<FadeCanvas>.Instance.PlayFadeOut_UseFunc(loadnextscene.NextScene);
    }

    
}
