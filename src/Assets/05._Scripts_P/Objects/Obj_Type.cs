/// <summary>
/// Object kinds for CameraEffectManager, where Restore gets the coin-box hit particle.
/// </summary>
public enum Obj_Type
{
    Restore
}
