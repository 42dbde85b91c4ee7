/// <summary>
/// StopManager calls only StopObject and Resume on registered objects.
/// </summary>
public interface StopInterface
{
    void SetStopInterFace();
    void StopObject();
    void Resume();
}
