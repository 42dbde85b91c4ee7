// Stand-in for UnityEngine.UI.Shadow: a mesh effect under a Graphic (nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Shadow : UIBehaviour { }
}
