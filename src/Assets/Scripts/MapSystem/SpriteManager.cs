/*
 * Shared holder for two world-map wall sprites set in the inspector.
 */
using UnityEngine;

public class SpriteManager : Singleton<SpriteManager>
{
    [Header("월드맵")]
    public Sprite spr_WorldMap_AideWall;
    public Sprite spr_WorldMap_AideBrokenWall;
}
