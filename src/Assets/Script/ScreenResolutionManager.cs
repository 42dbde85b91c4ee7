/*
 * Holds the selectable resolutions and a chosen target size. A caller sets the target with
 * ChangeTargetResolution, then SetScreenResolution applies it with isFullScreen.
 */
using UnityEngine;

public class ScreenResolutionManager : Singleton<ScreenResolutionManager>
{
    // The choices of the resolution list, as the title's old resolution names give them.
    public Resolution[] resolutions;
    public int CurrentResolution;
    public bool isFullScreen = true;
    public bool isVSync = true;

    public int n_TargetWidth;
    public int n_TargetHeight;

    void Awake()
    {
        // Widths and heights pair by index, e.g. index 2 gives 1366x768.
        int[] widths = { 1280, 1360, 1366, 1600, 1920 };
        int[] heights = { 720, 768, 768, 900, 1080 };
        // Resolution is a struct, so each array element's width and height are written in place.
        resolutions = new Resolution[widths.Length];
        for (int i = 0; i < widths.Length; i++)
        {
            resolutions[i].width = widths[i];
            resolutions[i].height = heights[i];
        }
    }

    public void ChangeTargetResolution(int _width, int _height)
    {
        n_TargetWidth = _width;
        n_TargetHeight = _height;
    }

    public void SetScreenResolution()
    {
        Screen.SetResolution(n_TargetWidth, n_TargetHeight, isFullScreen);
    }
}
