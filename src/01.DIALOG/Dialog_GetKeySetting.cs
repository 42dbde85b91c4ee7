/*
 * Holds text, sprite and key-string fields for showing a key binding, but none are read here:
 * Start only writes a fixed error-level log and Update is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Dialog_GetKeySetting : MonoBehaviour
{
    [Tooltip("하나만 있어도 됨. 상황에 따라 골라씀 _ TextMeshPro")]
    private TextMeshPro txt_TextMesh;

    [Tooltip("하나만 있어도 됨. 상황에 따라 골라씀 _ TextMeshPro UI")]
    private TextMeshProUGUI txt_TextMeshUI;

    private UnityEngine.UI.Text UIText;

    public string str_KeyToGet;

    private SpriteRenderer langsetsprite;
    private Image langsetImg;

    [Tooltip("0:Up/1:Down/2:Left/3:Right/4:Shift/5:Esc")]
    public Sprite[] spr_SpecialKey;

    void Start()
    {
        Debug.LogError("0920");
    }

    void Update()
    {
    }
}
