// Stand-in for TextMesh Pro's TMP_Dropdown: the index of the selected option is data.
using UnityEngine;

namespace TMPro
{
    public class TMP_Dropdown : MonoBehaviour
    {
        /// <summary>
        /// Setting value here calls no listener, unlike TextMesh Pro, whose setter raises
        /// onValueChanged.
        /// </summary>
        public int value { get; set; }
    }
}
