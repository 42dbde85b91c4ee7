using UnityEngine;

// 보스 분노 때 화면을 어둡게 덮었다가 걷어낸다.
public class BossRageEffectBlackOut : MonoBehaviour
{
    public SpriteRenderer sprr_BlackOut;
    public float f_MaxAlpha = 0.8f;
    public float f_FadeSpeed = 2f;
    public bool b_isBlackOut;
    public float f_Alpha;

    public void StartBlackOut()
    {
        b_isBlackOut = true;
    }

    public void EndBlackOut()
    {
        b_isBlackOut = false;
    }

    void Update()
    {
        f_Alpha = Mathf.MoveTowards(f_Alpha, b_isBlackOut ? f_MaxAlpha : 0f, f_FadeSpeed * Time.deltaTime);
        sprr_BlackOut.color = new Color(0f, 0f, 0f, f_Alpha);
    }
}
