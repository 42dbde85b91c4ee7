/*
 * Gives a parallax effect by parenting this object to the main camera and moving each layer
 * against the camera's movement by its own factor every frame.
 */
using UnityEngine;

public class MoveBackGroundX : MonoBehaviour
{
    public Transform[] layerTrans;
    public float[] layer_Xoffset;
    public bool[] use_Y_Axis;
    public float[] layer_Yoffset;

    Vector3 tmp = Vector3.zero;

    public void Awake()
    {
        transform.SetParent(Camera.main.transform);
    }

    public void Update()
    {
        for(int ii = 0; ii < layerTrans.Length; ii++)
        {
            // For example, camera x = 10 with factor 0.3 puts the layer at local x = -3. The
            // offset and flag arrays must be at least as long as layerTrans.
            layerTrans[ii].transform.localPosition = Vector3.left * (transform.parent.position.x * layer_Xoffset[ii]);

            if(use_Y_Axis.Length >0 && use_Y_Axis[ii] == true)
            {
                layerTrans[ii].transform.localPosition += Vector3.down * (transform.parent.position.y * layer_Yoffset[ii]);
            }
        }

    }
}
