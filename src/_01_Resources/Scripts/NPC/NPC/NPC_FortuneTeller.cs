/*
 * An NPC_Base subclass whose Start and Update only call the base versions.
 */
using UnityEngine;
public class NPC_FortuneTeller : NPC_Base
{
    private void Start()
    {
        base.Start();
    }
    private void Update()
    {
        base.Update();
    }
}
