// Stand-in for 2DxFX's burn effect (_2dxFX_BurnFX): its shader values are data (nothing is drawn).
using UnityEngine;

public class _2dxFX_BurnFX : MonoBehaviour
{
    public float Destroyed;
    public float Seed;
}
