using System;
using UnityEngine;

namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// The use this attribute to implement and define a custom getter and setter that
    /// will be called when a new value is assigned to a field.
    /// </summary>
    public sealed class GetSetAttribute : PropertyAttribute
    {
        /// <summary>
        /// The name of the setter that will be called on assignment. This method needs to have
        /// a matching signature to the field it's bound to.
        /// </summary>
        public readonly string name;

        /// <summary>
        /// Set this property to `true` to force-dirtify the editor and redraw it at next frame.
        /// </summary>
        public bool dirty;

        /// <summary>
        /// Attribute constructor
        /// </summary>
        /// <param name="name">The name of the setter that will be called on assignment.</param>
        public GetSetAttribute(string name)
        {
            // The editor calls the method with this name on assignment. It must match the field's
            // signature, and renaming it without updating this string breaks the binding.
            this.name = name;
        }
    }
}
