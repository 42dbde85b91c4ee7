/*
 * Gives every listed SpriteRenderer the same sortingOrder, replacing their own.
 */
using UnityEngine;

// 파티클 스프라이트들의 그리는 순서를 바꾼다.
public class SpriteRendererLayerChange : MonoBehaviour
{
    public SpriteRenderer[] renderers;

    public void ChangeLayerOrder(int _order)
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sortingOrder = _order;
        }
    }
}
