/*
 * Lays out the fixed objects of every stage scene that Scenes.OnSceneLoaded hands over by name:
 * the camera rig, a long ground strip, the object poolers, the StartPosSetter and a SceneNumber.
 * Build creates each root inactive, fills its fields and only then activates it, so Awake and
 * OnEnable see finished objects. Entrance makes each start position a SceneMover whose PosData
 * runs from the entrance itself to a child target point. StartPosSetter's arrays are parallel,
 * indexed by start position: 0 is the west way in, 1 the east.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

// A stage scene: its camera rig, the ground, the scene's object poolers (monsters, bullets), and the StartPosSetter
// with its start positions (each a SceneMover whose player comes out at StartPos and walks to TargetPos before taking
// input).
public static class Stage
{
    /// <summary>
    /// The default way in: the player appears at the origin and walks 3 units right before taking
    /// input.
    /// </summary>
    public static readonly Vector3 StartPosition = new Vector3(0f, 0f, 0f);
    public static readonly Vector3 TargetPosition = new Vector3(3f, 0f, 0f);
    // The second way in, at the stage's east end: the player comes out facing left.
    public static readonly Vector3 EastStartPosition = new Vector3(40f, 0f, 0f);
    /// <summary>
    /// Three units left of the east start, so the walk-in faces left.
    /// </summary>
    public static readonly Vector3 EastTargetPosition = new Vector3(37f, 0f, 0f);

    public static void Build(string name)
    {
        BuildCamera();
        Ground("Ground", new Vector3(0f, -1f, 0f), new Vector2(200f, 2f));
        // Both poolers are added while the root is inactive and wake together on SetActive.
        GameObject pools = Scenes.Inactive("ObjectPooler", null);
        pools.AddComponent<ObjectPooler_Scene>();
        pools.AddComponent<ObjectPooler_Monster>();
        pools.SetActive(true);
        GameObject root = Scenes.Inactive("StartPosSetter", null);
        StartPosSetter setter = root.AddComponent<StartPosSetter>();
        // Wire runs first; it only fills fields still unset, and the lines below set the setter's
        // own arrays.
        Scenes.Wire(setter);
        setter.cameraPosSetter = root.AddComponent<CameraPosSetter>();
        setter.cameraPosSetter.playerStartPos = new[] { StartPosition, EastStartPosition };
        setter.cameraPosSetter.cameraStartPos = new[] { StartPosition, EastStartPosition };
        setter.StartPos = new[] { Entrance("StartPos0", root.transform, StartPosition, TargetPosition), Entrance("StartPos1", root.transform, EastStartPosition, EastTargetPosition) };
        // Index 0 (west) faces right, index 1 (east) faces left, matching the entrance order
        // above.
        setter.b_LookRight = new[] { true, false };
        setter.b_UsePlayerMoveToTarget = new[] { true, true };
        root.SetActive(true);
        SceneNumber number = Scenes.Make<SceneNumber>("SceneNumber", null);
        // For example "Ch1_2" gives 102; a name not shaped "ChX_Y" gives 0.
        number.sceneNumber = World.MapNumber(name);
        number.gameObject.SetActive(true);
    }

    public static void BuildCamera()
    {
        GameObject cam = Scenes.Inactive("Main Camera", null);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -20f);
        cam.AddComponent<Camera>();
        cam.AddComponent<ProCamera2D>();
        ProCamera2DShake shake = cam.AddComponent<ProCamera2DShake>();
        foreach (string preset in new[] { "SmallShake", "BigShake" })
        {
            shake.ShakePresets.Add(ScriptableObject.CreateInstance<ShakePreset>());
            // The preset just added is always the list's last entry; its name is set through that
            // index.
            shake.ShakePresets[shake.ShakePresets.Count - 1].name = preset;
        }
        cam.AddComponent<ProCameraController>();
        cam.AddComponent<CameraShakeManager>();
        cam.SetActive(true);
    }

    public static GameObject Ground(string name, Vector3 position, Vector2 size)
    {
        GameObject ground = Scenes.Inactive(name, null);
        ground.tag = "Ground";
        ground.layer = LayerMask.NameToLayer("Platform");
        ground.transform.position = position;
        // 200 wide and 2 high around y = -1, so its top is at y = 0, where the start positions
        // stand.
        ground.AddComponent<BoxCollider2D>().size = size;
        ground.SetActive(true);
        return ground;
    }

    // A scene entrance: the SceneMover whose PosData says where the player comes out and walks to.
    public static Transform Entrance(string name, Transform parent, Vector3 start, Vector3 target)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        // The root sits at the origin, so world and local positions match here.
        go.transform.position = start;
        go.AddComponent<ProCamera2DTriggerBoundaries>();
        SceneMover mover = go.AddComponent<SceneMover>();
        GameObject targetPos = new GameObject(name + "_Target");
        targetPos.transform.SetParent(go.transform, false);
        targetPos.transform.position = target;
        mover.PosData.StartPos = go.transform;
        mover.PosData.TargetPos = targetPos.transform;
        return go.transform;
    }
}
