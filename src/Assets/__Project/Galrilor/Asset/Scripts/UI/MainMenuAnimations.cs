/*
 * Runs the main-menu start sequence as three stages driven by flags in Update: the camera eases
 * down, the doors slide apart, then the camera moves in and the screen fades to black.
 * StartGameAnimation arms the first stage and stores a callback. Each stage times its own delay on
 * the shared timer, then resets the timer and sets the next flag. The callback runs once, after
 * the fade passes full opacity and the fade canvas is told the fade-out has ended.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuAnimations : MonoBehaviour
{
	public delegate void Function();

	public bool isDown;
    public bool isDoorOpen;
    public bool isInDoor;

    public Transform cameraTrans;
    public Vector3 cameraStartPos;
    public Vector3 cameraDownPos;
    public float cameraDownSpeed;
    public Vector3 cameraInPos;
    public float cameraInSpeed;
    public float cameraDownDelay;
    public Transform leftDoorTrans;
    public Transform rightDoorTrans;
    public float doorOpenSpeed;
    public float doorOpenDelay;
    public GameObject heatWaveObj;
    public float inDoorDelay;

    public Image fadeImg;
    /// <summary>
    /// Shared by the stages and zeroed at each handoff, so every delay counts from the start of its
    /// own stage.
    /// </summary>
    private float timer = 0;
    private float fadeTimer = 0;
    public float fadeSpeed;
	private Function StartFuntion;


	public SFX_Manager.SFXData sfx_OpenDoor;	// SFX
	public SFX_Manager.SFXData sfx_ApproachDoor;	// SFX

	public void StartGameAnimation(Function _start)
    {
        isDown = true;
        timer = 0;
        fadeTimer = 0;

        cameraTrans.position = cameraStartPos;
		StartFuntion = _start;
    }

    public void Update()
    {
        if (isDown)
        {
            timer += Time.deltaTime;
            // Lerp by deltaTime times speed eases in: at 60 fps with cameraDownSpeed 2, each frame
            // covers about 3.3% of the remaining distance.
            cameraTrans.transform.position = Vector3.Lerp(cameraTrans.transform.position, cameraDownPos, Time.deltaTime * cameraDownSpeed);
            
            if (timer > cameraDownDelay)
            {
                timer = 0;
                isDown = false;
                isDoorOpen = true;

				PlayAudio(sfx_OpenDoor.str_FmodSFX_Loc);    // Audio Setting Check

				heatWaveObj.SetActive(true);
            }
        }

        // This also runs in the frame where isDown hands off, so the doors start moving at once.
        if (isDoorOpen)
        {
            timer += Time.deltaTime;
            cameraTrans.transform.position = Vector3.Lerp(cameraTrans.transform.position, cameraDownPos, Time.deltaTime * cameraDownSpeed);
            // doorOpenSpeed is a distance per frame here, not per second.
            leftDoorTrans.transform.position += Vector3.left * doorOpenSpeed;
            rightDoorTrans.transform.position += Vector3.right * doorOpenSpeed;
            if (timer > doorOpenDelay)
            {
                timer = 0;
                isDoorOpen = false;
                isInDoor = true;

				PlayAudio(sfx_ApproachDoor.str_FmodSFX_Loc);    // Audio Setting Check
				
				// Dividing by the pixel size turns the screen point into 0-1 viewport fractions
				// for CameraPlay.Pitch.
				Vector3 pos = Camera.main.WorldToScreenPoint(cameraInPos);
				CameraPlay.Pitch(pos.x / Camera.main.pixelWidth, pos.y / Camera.main.pixelHeight, 1.5f, 0.6f);

            }
        }

        if (isInDoor)
        {
            timer += Time.deltaTime;
            leftDoorTrans.transform.position += Vector3.left * doorOpenSpeed;
            rightDoorTrans.transform.position += Vector3.right * doorOpenSpeed;
            cameraTrans.transform.position = Vector3.Lerp(cameraTrans.transform.position, cameraInPos, Time.deltaTime * cameraInSpeed);

            if (timer > inDoorDelay)
            {
                fadeTimer += Time.deltaTime * fadeSpeed;
                // Multiplying black scales alpha by fadeTimer; for example, fadeSpeed 2 reaches
                // full black 0.5 s after inDoorDelay has passed.
                fadeImg.color = Color.black * fadeTimer;
                if (fadeTimer > 1)
                {
                    Singleton<FadeCanvas>.Instance.SetFadeOutEnd();
					StartFuntion();
                    isInDoor = false;
                }
            }
        }
    }

	public void PlayAudio(string str_SFXtoPlayLoc)   // SFX
	{
		if (str_SFXtoPlayLoc != null && str_SFXtoPlayLoc != string.Empty)    // Midia does not exist
			FMODUnity.RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, Vector3.zero);
	} 	
}
