/*
 * Holds one static ActiveShadow flag, shared by every instance, true by default.
 */
using UnityEngine;

public class _2DxFX : MonoBehaviour {
	public static bool ActiveShadow = true; 
}
