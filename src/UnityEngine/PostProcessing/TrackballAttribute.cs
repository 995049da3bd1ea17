using UnityEngine;

namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// Use this attribute to create a Trackball widget in the Editor provided the method
    /// for getting the value.
    /// </summary>
    public sealed class TrackballAttribute : PropertyAttribute
    {
        /// <summary>
        /// The name of the function inside the effect settings class that provides the
        /// value to use in the Trackball.
        /// </summary>
        public readonly string method;

        /// <summary>
        /// Attribute constructor
        /// </summary>
        /// <param name="method">The name of the function inside the effect settings class that provides the value to use in the Trackball.</param>
        public TrackballAttribute(string method)
        {
            // Only the name is stored. The method must exist in the effect settings class, so
            // renaming it without updating this string breaks the widget.
            this.method = method;
        }
    }
}
