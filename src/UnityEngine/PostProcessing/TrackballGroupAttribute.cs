using System;

namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// Use this attribute to signal that a Vector4 property should be treated like a group
    /// of 4 Trackball widgets instead of individual sliders.
    /// </summary>
    public sealed class TrackballGroupAttribute : PropertyAttribute
    {
        /// <summary>
        /// Attribute constructor.
        /// </summary>
        public TrackballGroupAttribute()
        {
        }
    }
}
