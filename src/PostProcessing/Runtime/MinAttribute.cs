/*
 * Attribute that stores a read-only minimum float for a serialized field.
 */
using UnityEngine;

namespace UnityEngine.PostProcessing
{
    public sealed class MinAttribute : PropertyAttribute
    {
        public readonly float min;

        public MinAttribute(float min)
        {
            this.min = min;
        }
    }
}
