/*
 * Each tutorial number fires once. OnTutorial sets its TutorialManager flag before opening the
 * canvas, and n_TutoNo must lie within b_Tutorial (20 by default). The canvas calls EndTutorial
 * when it closes.
 */
using UnityEngine;

// 플레이어가 영역에 처음 들어오면 멈춰 세우고 튜토리얼 창을 띄운다.
public class TutorialScript : MonoBehaviour
{
    public TutorialCanvasScript tutoCanvas;
    public int n_TutoNo;

    public void OnTutorial()
    {
        if (!Singleton<TutorialManager>.Instance.b_Tutorial[n_TutoNo])
        {
            Singleton<TutorialManager>.Instance.b_Tutorial[n_TutoNo] = true;
            Singleton<PlayerBase>.Instance.b_isPopUp = true;
            Singleton<PlayerBase>.Instance._Mover.StopMoving();
            tutoCanvas.OnCanvasToNPC(EndTutorial);
        }
    }

    void EndTutorial()
    {
        Singleton<PlayerBase>.Instance.b_isPopUp = false;
    }
}
