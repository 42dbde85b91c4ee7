// Stand-in for SpriteGlow's SpriteGlowEffect as the project's copy has it (with OnHighlight): the glow is
// drawing, so it is data: OnHighlight counts the highlights asked for.
using UnityEngine;

namespace SpriteGlow
{
    public class SpriteGlowEffect : MonoBehaviour
    {
        /// <summary>Stand-in only: how many times OnHighlight was called.</summary>
        public int HighlightCount { get; private set; }

        public void OnHighlight() { HighlightCount++; }
    }
}
