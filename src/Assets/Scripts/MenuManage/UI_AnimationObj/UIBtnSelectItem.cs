/*
 * Only holds four object references named Up, Down, Left and Right.
 */
using UnityEngine;

public class UIBtnSelectItem : MonoBehaviour
{
    public GameObject Up, Down, Left, Right;
}
