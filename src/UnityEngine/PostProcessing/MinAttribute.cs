using UnityEngine;

namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// Common attribute on properties that clamps the set value to be higher than the
    /// defined minimum.
    /// </summary>
    public sealed class MinAttribute : PropertyAttribute
    {
        /// <summary>
        /// Minimum value allowed.
        /// </summary>
        public readonly float min;

        /// <summary>
        /// Attribute constructor
        /// </summary>
        /// <param name="min">Minimum value allowed</param>
        public MinAttribute(float min)
        {
            // This only stores the bound. The clamp to at least min happens where the attribute is
            // read.
            this.min = min;
        }
    }
}
