/// <summary>
/// Interface with a single Start method for its implementers.
/// </summary>
public interface BM_Interface
{
    void Start();
}
