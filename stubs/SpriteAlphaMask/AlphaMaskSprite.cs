// Stand-in for Gcaseres' Sprite Alpha Mask components (Gcaseres.SpriteAlphaMask.Core.Components): masking is
// drawing, so the components only carry their enabled state and transform.
using UnityEngine;

namespace Gcaseres.SpriteAlphaMask.Core.Components
{
    public class AlphaMaskSprite : MonoBehaviour { }

    public class SpriteAlphaMaskSystem : MonoBehaviour { }
}
