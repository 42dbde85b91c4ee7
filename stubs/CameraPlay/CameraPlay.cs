// Stand-in for CameraPlay's screen effects: they are drawing, so each keeps the arguments of its last call.
public static class CameraPlay
{
    /// <summary>Stand-in only: the arguments of the last Pitch call, in order (null before any).</summary>
    public static float[] LastPitch { get; private set; }
    /// <summary>Stand-in only: the arguments of the last FishEye call, in order (null before any).</summary>
    public static float[] LastFishEye { get; private set; }

    public static void Pitch(float x, float y, float a, float b) { LastPitch = new[] { x, y, a, b }; }
    public static void FishEye(float x, float y, float a, float b) { LastFishEye = new[] { x, y, a, b }; }
}
