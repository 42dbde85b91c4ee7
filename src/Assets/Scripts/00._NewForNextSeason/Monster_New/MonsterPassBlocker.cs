using UnityEngine;

public class MonsterPassBlocker : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Unity calls this every physics step while another collider overlaps.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
    }
}
