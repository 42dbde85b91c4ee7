// Stand-in for SpriteGlow's SpriteGlowEffect as the project's copy has it (with OnHighlight): the glow is
// drawing, so OnHighlight does nothing.
using UnityEngine;

namespace SpriteGlow
{
    public class SpriteGlowEffect : MonoBehaviour
    {
        public void OnHighlight() { }
    }
}
