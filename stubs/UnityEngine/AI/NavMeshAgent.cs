// Stand-in for UnityEngine.AI, which MonsterBase names in a using line and uses nothing from: its main
// type, NavMeshAgent, without members (there is no navigation mesh).
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour { }
}
