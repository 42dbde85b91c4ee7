/*
 * Saves a screenshot named from chapter and scene when Space is pressed; for example, chapter 3
 * and scene 2 give Chapter_3_2.png.
 */
using UnityEngine;

public class MapCapture : MonoBehaviour {
    public int chapter;
    public int scene;
    
    public void Awake() {
    }

    public void Update() {
        if (Input.GetKeyDown(KeyCode.Space)) {
            Capture();
        }
        if(Input.GetKeyDown(KeyCode.Return))
        {
        }
    }

    public void Capture() {
        ScreenCapture.CaptureScreenshot("Chapter_"+chapter.ToString()+"_"+scene.ToString()+".png");
    }
}
