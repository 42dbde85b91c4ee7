using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using XInputDotNetPure;

/// <summary>
/// All public methods here are called by hand rather than from Unity callbacks, and each does its
/// work only when chapter and scene are both nonzero.
/// </summary>
public class MapEndLineAuto : BaseTrigger
{
    /// <summary>
    /// The four end lines sit 50 units outside the measured extremes; SetDoor and CaptureLineBox
    /// treat their localScale as their thickness.
    /// </summary>
    public GameObject upLine;
    public GameObject downLine;
    public GameObject leftLine;
    public GameObject rightLine;

    /// <summary>
    /// Extremes of the combined area, reset at the start of every capture and kept afterwards for
    /// SetDoor; before any capture they hold 0, so SetDoor would put the lines at ±50.
    /// </summary>
    private float maxUpY;
    private float maxDownY;
    private float maxLeftX;
    private float maxRightX;

    /// <summary>
    /// Per-boundary scratch values, overwritten on every loop iteration, so after a capture they
    /// hold the last boundary found.
    /// </summary>
    private float _targetTopBoundary;
    private float _targetBottomBoundary;
    private float _targetLeftBoundary;
    private float _targetRightBoundary;

    public GameObject captureCameraPrefab;
    /// <summary>
    /// Instantiated on the first capture and only moved on later ones, so the scene keeps a single
    /// capture camera.
    /// </summary>
    private GameObject capturerCamera;

    public GameObject posCalcPrefab;
    /// <summary>
    /// Created once like the capture camera and re-placed at the camera's x and y on the z = 0
    /// plane each capture.
    /// </summary>
    private GameObject posCalc;

    /// <summary>
    /// Both must be nonzero for any method to act, and both go into the screenshot file name.
    /// </summary>
    public int chapter;
    public int scene;

    /// <summary>
    /// Thickness given to the four inner box lines by CaptureLineBox, applied as x scale on the
    /// side lines and y scale on the top and bottom lines.
    /// </summary>
    public float lineWidth;

    /// <summary>
    /// Inner frame lines, only sized and placed by CaptureLineBox, just inside the matching end
    /// lines.
    /// </summary>
    public Transform leftBoxLine;
    public Transform rightBoxLine;
    public Transform upBoxLine;
    public Transform downBoxLine;

    /// <summary>
    /// Backdrop hidden by TestBtn and shown by the box captures; only the two white-box captures
    /// also force its colour to white.
    /// </summary>
    public GameObject whiteBack;

    /// <summary>
    /// Door objects that SetDoor places against the inner edge of each end line; the capture
    /// methods hide them or recolour them.
    /// </summary>
    public GameObject door_Right;
    public GameObject door_Left;
    public GameObject door_Up;
    public GameObject door_Down;


    /// <summary>
    /// Used only by TestBtn, where it adds the secretIndex suffix to the file name.
    /// </summary>
    public bool isSecretMode;
    public int secretIndex;

    /// <summary>
    /// Captures the plain map: hides doors and backdrop, measures, frames and saves the screenshot.
    /// </summary>
    public void TestBtn()
    {
        if (chapter != 0 && scene != 0)
        {
            door_Right.SetActive(false);
            door_Left.SetActive(false);
            door_Up.SetActive(false);
            door_Down.SetActive(false);
            whiteBack.SetActive(false);
            // If no boundary is found, the loop is skipped and the extremes keep their sentinels,
            // so the camera lands at (0, 0, -20) because (999999 + -999999) / 2 = 0.
            var boundaries = FindObjectsOfType<ProCamera2DTriggerBoundaries>();

            // Sentinels outside any expected map, so the first boundary always replaces all four
            // values.
            maxUpY = -999999;
            maxDownY = 999999;
            maxLeftX = 999999;
            maxRightX = -999999;

            for (int i = 0; i < boundaries.Length; i++)
            {

                // Both values depend only on the ProCamera2D camera, not on the boundary, so they
                // are the same on every iteration.
                var dist = Vector3D(ProCamera2D.transform.localPosition) + Mathf.Abs(Vector3D(ProCamera2D.transform.localPosition)) * Vector3D(ProCamera2D.transform.forward);
                var camHalfSize = Utils.GetScreenSizeInWorldCoords(ProCamera2D.GetComponent<Camera>(), Mathf.Abs(Vector3D(ProCamera2D.transform.localPosition)));

                _targetTopBoundary = boundaries[i].TopBoundary;
                _targetBottomBoundary = boundaries[i].BottomBoundary;
                _targetLeftBoundary = boundaries[i].LeftBoundary;
                _targetRightBoundary = boundaries[i].RightBoundary;

                // (p + horizontal + p) / 2 is the midpoint of the edge from p to p + horizontal,
                // i.e. p + horizontal / 2; with an unrotated camera horizontal has no y part, so a
                // top corner at y = 40 gives 40 and raises maxUpY if higher.
                var upLeftPos = VectorHVD(Vector3H(boundaries[i].transform.position) - camHalfSize.x / 2.0f, _targetTopBoundary, dist);
                var horizontal = ProCamera2D.transform.right * camHalfSize.x;
                if (((upLeftPos + horizontal + upLeftPos) / 2.0f).y > maxUpY)
                {
                    maxUpY = ((upLeftPos + horizontal + upLeftPos) / 2.0f).y;
                }

                // Same midpoint test on the bottom edge, keeping the lowest y seen across
                // boundaries.
                var downLeftPos = VectorHVD(Vector3H(boundaries[i].transform.position) - camHalfSize.x / 2.0f, _targetBottomBoundary, dist);
                var v_horizontal = ProCamera2D.transform.right * camHalfSize.x;
                if (((downLeftPos + v_horizontal + downLeftPos) / 2.0f).y < maxDownY)
                {
                    maxDownY = ((downLeftPos + v_horizontal + downLeftPos) / 2.0f).y;
                }

                // The left and right tests use the up vector scaled by the vertical size instead,
                // and an unrotated camera leaves x unchanged, so the left corner's x is compared
                // for a new minimum.
                var leftUpPos = VectorHVD(_targetLeftBoundary, Vector3V(boundaries[i].transform.position) - camHalfSize.y / 2.0f, dist);
                var l_vertical = ProCamera2D.transform.up * camHalfSize.y;
                if (((leftUpPos + l_vertical + leftUpPos) / 2.0f).x < maxLeftX)
                {
                    maxLeftX = ((leftUpPos + l_vertical + leftUpPos) / 2.0f).x;
                }

                // Keeps the largest right-edge x across all boundaries.
                var rightUpPos = VectorHVD(_targetRightBoundary, Vector3V(boundaries[i].transform.position) - camHalfSize.y / 2.0f, dist);
                var r_vertical = ProCamera2D.transform.up * camHalfSize.y;
                if (((rightUpPos + r_vertical + rightUpPos) / 2.0f).x > maxRightX)
                {
                    maxRightX = ((rightUpPos + r_vertical + rightUpPos) / 2.0f).x;
                }
            }

            // Each line is pushed 50 units outward; for example, maxUpY = 30 puts upLine at y = 80
            // and maxLeftX = -200 puts leftLine at x = -250.
            upLine.transform.position = new Vector3(0, maxUpY + 50, 0);
            downLine.transform.position = new Vector3(0, maxDownY - 50, 0);
            leftLine.transform.position = new Vector3(maxLeftX - 50, 0, 0);
            rightLine.transform.position = new Vector3(maxRightX + 50, 0, 0);

            if (capturerCamera == null)
            {
                // Centre of the measured area; for example, maxLeftX = -100 and maxRightX = 300
                // give x = 100.
                capturerCamera = Instantiate(captureCameraPrefab, new Vector3((maxLeftX + maxRightX) / 2.0f, (maxUpY + maxDownY) / 2.0f, -20.0f), Quaternion.identity);
            }
            else
            {
                capturerCamera.transform.position = new Vector3((maxLeftX + maxRightX) / 2.0f, (maxUpY + maxDownY) / 2.0f, -20.0f);
            }

            if (posCalc == null)
            {
                posCalc = Instantiate(posCalcPrefab, Vector3.zero, Quaternion.identity);
            }
            // Parenting, zeroing the local position and unparenting leaves posCalc at the camera's
            // world position, since SetParent keeps world position by default; the last line then
            // drops it to z = 0.
            posCalc.transform.SetParent(capturerCamera.transform);
            posCalc.transform.localPosition = Vector3.zero;
            posCalc.transform.SetParent(null);
            posCalc.transform.position = new Vector3(posCalc.transform.position.x, posCalc.transform.position.y, 0);


            // For example, chapter 2, scene 3 with secret mode and secretIndex 1 gives
            // Chapter_2_3_1.png; without secret mode it is Chapter_2_3.png. Unity writes the image
            // after the frame renders, so the moves above appear in it.
            ScreenCapture.CaptureScreenshot($"Chapter_{chapter.ToString()}_{scene.ToString()}{(isSecretMode ? "_" + secretIndex.ToString() : string.Empty)}.png");
        }
        else
        {
            // Zero in either field stops everything: no objects move and no file is written.
            Debug.LogError("챕터와 씬번호를 똑바로 입력해주시오");
        }
    }

    /// <summary>
    /// Shows the doors and fits each one against the inner side of its end line, using the extremes
    /// stored by the last capture.
    /// </summary>
    public void SetDoor()
    {
        if (chapter != 0 && scene != 0)
        {
            door_Right.SetActive(true);
            door_Left.SetActive(true);
            door_Up.SetActive(true);
            door_Down.SetActive(true);

            // Re-places the end lines from the stored extremes so the door offsets below start
            // from the same positions the capture used.
            upLine.transform.position = new Vector3(0, maxUpY + 50, 0);
            downLine.transform.position = new Vector3(0, maxDownY - 50, 0);
            leftLine.transform.position = new Vector3(maxLeftX - 50, 0, 0);
            rightLine.transform.position = new Vector3(maxRightX + 50, 0, 0);

            // Each door is moved inward by half the line's scale plus half its own; for example,
            // line scale 10 and door scale 4 put the door 7 units inside the line's centre.
            door_Right.transform.localPosition = rightLine.transform.localPosition - new Vector3((rightLine.transform.localScale.x * 0.5f) + (door_Right.transform.localScale.x * 0.5f), 0f, 0f);
            door_Left.transform.localPosition = leftLine.transform.localPosition + new Vector3((leftLine.transform.localScale.x * 0.5f) + (door_Left.transform.localScale.x * 0.5f), 0f, 0f);
            door_Up.transform.localPosition = upLine.transform.localPosition - new Vector3(0f, (upLine.transform.localScale.y * 0.5f) + (door_Up.transform.localScale.y * 0.5f), 0f);
            door_Down.transform.localPosition = downLine.transform.localPosition + new Vector3(0f, (downLine.transform.localScale.y * 0.5f) + (door_Down.transform.localScale.y * 0.5f), 0f);

        }
    }

    /// <summary>
    /// Captures a plain white silhouette: doors hidden, backdrop shown and set to white, saved with
    /// the _Box suffix.
    /// </summary>
    public void CaptureWhiteBox()
    {
        if (chapter != 0 && scene != 0)
        {
            door_Right.SetActive(false);
            door_Left.SetActive(false);
            door_Up.SetActive(false);
            door_Down.SetActive(false);

            // Activating the backdrop before the screenshot call makes it part of this frame's
            // image.
            whiteBack.SetActive(true);
            whiteBack.GetComponent<SpriteRenderer>().color = Color.white;

            var boundaries = FindObjectsOfType<ProCamera2DTriggerBoundaries>();

            maxUpY = -999999;
            maxDownY = 999999;
            maxLeftX = 999999;
            maxRightX = -999999;

            for (int i = 0; i < boundaries.Length; i++)
            {

                // Same measuring pass as in TestBtn; a change to the framing rules has to be made
                // in all four capture methods.
                var dist = Vector3D(ProCamera2D.transform.localPosition) + Mathf.Abs(Vector3D(ProCamera2D.transform.localPosition)) * Vector3D(ProCamera2D.transform.forward);
                var camHalfSize = Utils.GetScreenSizeInWorldCoords(ProCamera2D.GetComponent<Camera>(), Mathf.Abs(Vector3D(ProCamera2D.transform.localPosition)));

                _targetTopBoundary = boundaries[i].TopBoundary;
                _targetBottomBoundary = boundaries[i].BottomBoundary;
                _targetLeftBoundary = boundaries[i].LeftBoundary;
                _targetRightBoundary = boundaries[i].RightBoundary;

                var upLeftPos = VectorHVD(Vector3H(boundaries[i].transform.position) - camHalfSize.x / 2.0f, _targetTopBoundary, dist);
                var horizontal = ProCamera2D.transform.right * camHalfSize.x;
                if (((upLeftPos + horizontal + upLeftPos) / 2.0f).y > maxUpY)
                {
                    maxUpY = ((upLeftPos + horizontal + upLeftPos) / 2.0f).y;
                }

                var downLeftPos = VectorHVD(Vector3H(boundaries[i].transform.position) - camHalfSize.x / 2.0f, _targetBottomBoundary, dist);
                var v_horizontal = ProCamera2D.transform.right * camHalfSize.x;
                if (((downLeftPos + v_horizontal + downLeftPos) / 2.0f).y < maxDownY)
                {
                    maxDownY = ((downLeftPos + v_horizontal + downLeftPos) / 2.0f).y;
                }

                var leftUpPos = VectorHVD(_targetLeftBoundary, Vector3V(boundaries[i].transform.position) - camHalfSize.y / 2.0f, dist);
                var l_vertical = ProCamera2D.transform.up * camHalfSize.y;
                if (((leftUpPos + l_vertical + leftUpPos) / 2.0f).x < maxLeftX)
                {
                    maxLeftX = ((leftUpPos + l_vertical + leftUpPos) / 2.0f).x;
                }

                var rightUpPos = VectorHVD(_targetRightBoundary, Vector3V(boundaries[i].transform.position) - camHalfSize.y / 2.0f, dist);
                var r_vertical = ProCamera2D.transform.up * camHalfSize.y;
                if (((rightUpPos + r_vertical + rightUpPos) / 2.0f).x > maxRightX)
                {
                    maxRightX = ((rightUpPos + r_vertical + rightUpPos) / 2.0f).x;
                }
            }

            upLine.transform.position = new Vector3(0, maxUpY + 50, 0);
            downLine.transform.position = new Vector3(0, maxDownY - 50, 0);
            leftLine.transform.position = new Vector3(maxLeftX - 50, 0, 0);
            rightLine.transform.position = new Vector3(maxRightX + 50, 0, 0);

            if (capturerCamera == null)
            {
                capturerCamera = Instantiate(captureCameraPrefab, new Vector3((maxLeftX + maxRightX) / 2.0f, (maxUpY + maxDownY) / 2.0f, -20.0f), Quaternion.identity);
            }
            else
            {
                capturerCamera.transform.position = new Vector3((maxLeftX + maxRightX) / 2.0f, (maxUpY + maxDownY) / 2.0f, -20.0f);
            }

            if (posCalc == null)
            {
                posCalc = Instantiate(posCalcPrefab, Vector3.zero, Quaternion.identity);
            }
            posCalc.transform.SetParent(capturerCamera.transform);
            posCalc.transform.localPosition = Vector3.zero;
            posCalc.transform.SetParent(null);
            posCalc.transform.position = new Vector3(posCalc.transform.position.x, posCalc.transform.position.y, 0);


            // For example, chapter 2, scene 3 gives Chapter_2_3_Box.png.
            ScreenCapture.CaptureScreenshot($"Chapter_{chapter.ToString()}_{scene.ToString()}_Box.png");
        }
        else
        {
            Debug.LogError("챕터와 씬번호를 똑바로 입력해주시오");
        }
    }

    /// <summary>
    /// Like CaptureWhiteBox but keeps the doors in the image, coloured black against the white
    /// backdrop.
    /// </summary>
    public void CaptureWhiteBoxWithDoor()
    {
        if (chapter != 0 && scene != 0)
        {
            // Only the colour changes here; whether the doors are visible depends on their current
            // active state, for instance after SetDoor.
            door_Right.GetComponent<SpriteRenderer>().color = Color.black;
            door_Left.GetComponent<SpriteRenderer>().color = Color.black;
            door_Up.GetComponent<SpriteRenderer>().color = Color.black;
            door_Down.GetComponent<SpriteRenderer>().color = Color.black;

            whiteBack.SetActive(true);
            whiteBack.GetComponent<SpriteRenderer>().color = Color.white;

            var boundaries = FindObjectsOfType<ProCamera2DTriggerBoundaries>();

            maxUpY = -999999;
            maxDownY = 999999;
            maxLeftX = 999999;
            maxRightX = -999999;

            for (int i = 0; i < boundaries.Length; i++)
            {

                var dist = Vector3D(ProCamera2D.transform.localPosition) + Mathf.Abs(Vector3D(ProCamera2D.transform.localPosition)) * Vector3D(ProCamera2D.transform.forward);
                var camHalfSize = Utils.GetScreenSizeInWorldCoords(ProCamera2D.GetComponent<Camera>(), Mathf.Abs(Vector3D(ProCamera2D.transform.localPosition)));

                _targetTopBoundary = boundaries[i].TopBoundary;
                _targetBottomBoundary = boundaries[i].BottomBoundary;
                _targetLeftBoundary = boundaries[i].LeftBoundary;
                _targetRightBoundary = boundaries[i].RightBoundary;

                var upLeftPos = VectorHVD(Vector3H(boundaries[i].transform.position) - camHalfSize.x / 2.0f, _targetTopBoundary, dist);
                var horizontal = ProCamera2D.transform.right * camHalfSize.x;
                if (((upLeftPos + horizontal + upLeftPos) / 2.0f).y > maxUpY)
                {
                    maxUpY = ((upLeftPos + horizontal + upLeftPos) / 2.0f).y;
                }

                var downLeftPos = VectorHVD(Vector3H(boundaries[i].transform.position) - camHalfSize.x / 2.0f, _targetBottomBoundary, dist);
                var v_horizontal = ProCamera2D.transform.right * camHalfSize.x;
                if (((downLeftPos + v_horizontal + downLeftPos) / 2.0f).y < maxDownY)
                {
                    maxDownY = ((downLeftPos + v_horizontal + downLeftPos) / 2.0f).y;
                }

                var leftUpPos = VectorHVD(_targetLeftBoundary, Vector3V(boundaries[i].transform.position) - camHalfSize.y / 2.0f, dist);
                var l_vertical = ProCamera2D.transform.up * camHalfSize.y;
                if (((leftUpPos + l_vertical + leftUpPos) / 2.0f).x < maxLeftX)
                {
                    maxLeftX = ((leftUpPos + l_vertical + leftUpPos) / 2.0f).x;
                }

                var rightUpPos = VectorHVD(_targetRightBoundary, Vector3V(boundaries[i].transform.position) - camHalfSize.y / 2.0f, dist);
                var r_vertical = ProCamera2D.transform.up * camHalfSize.y;
                if (((rightUpPos + r_vertical + rightUpPos) / 2.0f).x > maxRightX)
                {
                    maxRightX = ((rightUpPos + r_vertical + rightUpPos) / 2.0f).x;
                }
            }

            upLine.transform.position = new Vector3(0, maxUpY + 50, 0);
            downLine.transform.position = new Vector3(0, maxDownY - 50, 0);
            leftLine.transform.position = new Vector3(maxLeftX - 50, 0, 0);
            rightLine.transform.position = new Vector3(maxRightX + 50, 0, 0);

            if (capturerCamera == null)
            {
                capturerCamera = Instantiate(captureCameraPrefab, new Vector3((maxLeftX + maxRightX) / 2.0f, (maxUpY + maxDownY) / 2.0f, -20.0f), Quaternion.identity);
            }
            else
            {
                capturerCamera.transform.position = new Vector3((maxLeftX + maxRightX) / 2.0f, (maxUpY + maxDownY) / 2.0f, -20.0f);
            }

            if (posCalc == null)
            {
                posCalc = Instantiate(posCalcPrefab, Vector3.zero, Quaternion.identity);
            }
            posCalc.transform.SetParent(capturerCamera.transform);
            posCalc.transform.localPosition = Vector3.zero;
            posCalc.transform.SetParent(null);
            posCalc.transform.position = new Vector3(posCalc.transform.position.x, posCalc.transform.position.y, 0);


            // For example, chapter 2, scene 3 gives Chapter_2_3_Box_Door.png.
            ScreenCapture.CaptureScreenshot($"Chapter_{chapter.ToString()}_{scene.ToString()}_Box_Door.png");
        }
        else
        {
            Debug.LogError("챕터와 씬번호를 똑바로 입력해주시오");
        }

    }

    /// <summary>
    /// Frames the map and adds four inner box lines of lineWidth thickness just inside the end
    /// lines before capturing.
    /// </summary>
    public void CaptureLineBox()
    {
        if (chapter != 0 && scene != 0)
        {
            // The backdrop is shown without resetting its colour, so it keeps whatever colour it
            // last had.
            whiteBack.SetActive(true);
            var boundaries = FindObjectsOfType<ProCamera2DTriggerBoundaries>();

            maxUpY = -999999;
            maxDownY = 999999;
            maxLeftX = 999999;
            maxRightX = -999999;

            for (int i = 0; i < boundaries.Length; i++)
            {

                var dist = Vector3D(ProCamera2D.transform.localPosition) + Mathf.Abs(Vector3D(ProCamera2D.transform.localPosition)) * Vector3D(ProCamera2D.transform.forward);
                var camHalfSize = Utils.GetScreenSizeInWorldCoords(ProCamera2D.GetComponent<Camera>(), Mathf.Abs(Vector3D(ProCamera2D.transform.localPosition)));

                _targetTopBoundary = boundaries[i].TopBoundary;
                _targetBottomBoundary = boundaries[i].BottomBoundary;
                _targetLeftBoundary = boundaries[i].LeftBoundary;
                _targetRightBoundary = boundaries[i].RightBoundary;

                var upLeftPos = VectorHVD(Vector3H(boundaries[i].transform.position) - camHalfSize.x / 2.0f, _targetTopBoundary, dist);
                var horizontal = ProCamera2D.transform.right * camHalfSize.x;
                if (((upLeftPos + horizontal + upLeftPos) / 2.0f).y > maxUpY)
                {
                    maxUpY = ((upLeftPos + horizontal + upLeftPos) / 2.0f).y;
                }

                var downLeftPos = VectorHVD(Vector3H(boundaries[i].transform.position) - camHalfSize.x / 2.0f, _targetBottomBoundary, dist);
                var v_horizontal = ProCamera2D.transform.right * camHalfSize.x;
                if (((downLeftPos + v_horizontal + downLeftPos) / 2.0f).y < maxDownY)
                {
                    maxDownY = ((downLeftPos + v_horizontal + downLeftPos) / 2.0f).y;
                }

                var leftUpPos = VectorHVD(_targetLeftBoundary, Vector3V(boundaries[i].transform.position) - camHalfSize.y / 2.0f, dist);
                var l_vertical = ProCamera2D.transform.up * camHalfSize.y;
                if (((leftUpPos + l_vertical + leftUpPos) / 2.0f).x < maxLeftX)
                {
                    maxLeftX = ((leftUpPos + l_vertical + leftUpPos) / 2.0f).x;
                }

                var rightUpPos = VectorHVD(_targetRightBoundary, Vector3V(boundaries[i].transform.position) - camHalfSize.y / 2.0f, dist);
                var r_vertical = ProCamera2D.transform.up * camHalfSize.y;
                if (((rightUpPos + r_vertical + rightUpPos) / 2.0f).x > maxRightX)
                {
                    maxRightX = ((rightUpPos + r_vertical + rightUpPos) / 2.0f).x;
                }
            }

            upLine.transform.position = new Vector3(0, maxUpY + 50, 0);
            downLine.transform.position = new Vector3(0, maxDownY - 50, 0);
            leftLine.transform.position = new Vector3(maxLeftX - 50, 0, 0);
            rightLine.transform.position = new Vector3(maxRightX + 50, 0, 0);

            if (capturerCamera == null)
            {
                capturerCamera = Instantiate(captureCameraPrefab, new Vector3((maxLeftX + maxRightX) / 2.0f, (maxUpY + maxDownY) / 2.0f, -20.0f), Quaternion.identity);
            }
            else
            {
                capturerCamera.transform.position = new Vector3((maxLeftX + maxRightX) / 2.0f, (maxUpY + maxDownY) / 2.0f, -20.0f);
            }

            if (posCalc == null)
            {
                posCalc = Instantiate(posCalcPrefab, Vector3.zero, Quaternion.identity);
            }
            posCalc.transform.SetParent(capturerCamera.transform);
            posCalc.transform.localPosition = Vector3.zero;
            posCalc.transform.SetParent(null);
            posCalc.transform.position = new Vector3(posCalc.transform.position.x, posCalc.transform.position.y, 0);

            // Only the thickness axis is set; the other axis keeps the line's current length.
            leftBoxLine.transform.localScale = new Vector3(lineWidth, leftBoxLine.localScale.y);
            rightBoxLine.transform.localScale = new Vector3(lineWidth, rightBoxLine.localScale.y);
            upBoxLine.transform.localScale = new Vector3(upBoxLine.localScale.x, lineWidth);
            downBoxLine.transform.localScale = new Vector3(downBoxLine.localScale.x, lineWidth);

            // Each box line sits flush against the inner face of its end line; for example,
            // leftLine at x = -150 with scale 20 and lineWidth 4 gives -150 + 10 + 2 = -138.
            leftBoxLine.transform.position = new Vector3(leftLine.transform.position.x + (leftLine.transform.localScale.x / 2.0f) + (lineWidth / 2.0f), leftLine.transform.position.y, 0f);
            rightBoxLine.transform.position = new Vector3(rightLine.transform.position.x - (rightLine.transform.localScale.x / 2.0f) - (lineWidth / 2.0f), rightLine.transform.position.y, 0f); ;
            upBoxLine.transform.position = new Vector3(upLine.transform.position.x, upLine.transform.position.y - (upLine.transform.localScale.y / 2.0f) - (lineWidth / 2.0f), 0f);
            downBoxLine.transform.position = new Vector3(downLine.transform.position.x, downLine.transform.position.y + (downLine.transform.localScale.y / 2.0f) + (lineWidth / 2.0f), 0f);

            // The box lines are placed before this call, so they appear in the saved image.
            ScreenCapture.CaptureScreenshot($"Chapter_{chapter.ToString()}_{scene.ToString()}_Box.png");
        }
        else
        {
            Debug.LogError("챕터와 씬번호를 똑바로 입력해주시오");
        }

    }

}
