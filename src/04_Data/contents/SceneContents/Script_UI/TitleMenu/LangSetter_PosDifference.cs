/*
 * Keeps only the prebuilt object for the current language active, indexing LangSetedObject by
 * LangType value. It runs at both OnEnable and Start, so the first activation does it twice.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * 파 일 명 : LangSetter_PosDifference.cs
 * 개    요 : 타이틀에서 언어에 맞는 텍스트로 변경하는 스크립트
 */
public class LangSetter_PosDifference : MonoBehaviour
{
    [Header("반드시 위치, 내용이 Setting 완료된 오브젝트를 넣어야함")]
    [Tooltip("0한/1영/2일/3중")]
    public GameObject[] LangSetedObject;


    private void Start()
    {
        SetObjs();
    }

    private void OnEnable()
    {
        SetObjs();
    }

    private void SetObjs()
    {
        for (int i = 0; i < LangSetedObject.Length; i++)
        {
            LangSetedObject[i].SetActive(false);
        }

        // Every slot must be filled and the array must reach the current language's index, or this
        // throws.
        LangSetedObject[(int)Singleton<OptionManager>.Instance.langType].SetActive(true);
    }
}
