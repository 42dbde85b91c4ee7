// Stand-in for ProCamera2D's Utils: the camera's view size in world units at a distance.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public static class Utils
    {
        /// <summary>Orthographic: height = 2 x orthographicSize; perspective: height = 2 x distance x tan(fov / 2);
        /// width = height x aspect.</summary>
        public static Vector2 GetScreenSizeInWorldCoords(Camera gameCamera, float distance = 10f)
        {
            float height = gameCamera.orthographic
                ? 2f * gameCamera.orthographicSize
                : 2f * distance * Mathf.Tan(gameCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(height * gameCamera.aspect, height);
        }
    }
}
