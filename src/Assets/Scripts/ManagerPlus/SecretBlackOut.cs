/*
 * OnBlackOut and OffBlackOut only set a flag, and Update fades the black sprite's alpha toward
 * that flag's target.
 */
using UnityEngine;

// 비밀장소에 들어가면 주변을 어둡게 덮고, 나오면 걷어낸다.
public class SecretBlackOut : MonoBehaviour
{
    public SpriteRenderer sprr_BlackOut;
    public float f_MaxAlpha = 1f;
    public float f_FadeSpeed = 3f;
    public bool b_isBlackOut;
    public float f_Alpha;

    public void OnBlackOut()
    {
        b_isBlackOut = true;
    }

    public void OffBlackOut()
    {
        b_isBlackOut = false;
    }

    void Update()
    {
        // Moves at most f_FadeSpeed per second, e.g. at 3 a fade from 0 to 1 takes about a third
        // of a second.
        f_Alpha = Mathf.MoveTowards(f_Alpha, b_isBlackOut ? f_MaxAlpha : 0f, f_FadeSpeed * Time.deltaTime);
        sprr_BlackOut.color = new Color(0f, 0f, 0f, f_Alpha);
    }
}
