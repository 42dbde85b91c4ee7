/*
 * UI image whose material draws only where the stencil differs, showing content outside a mask
 * instead of inside.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

public class InvertedMaskImage : Image {
    public override Material materialForRendering {
        get {
            Material material = base.materialForRendering;
            material.SetInt("_StencilComp", (int)CompareFunction.NotEqual);
            return material;
        }
    }
}
