using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Represents the structure that contains Xmp element data.
    /// </summary>
    public abstract class XmpElementBase : CustomPackage
    {
        /// <summary>
        /// Adds or modifies the current node attribute.
        /// </summary>
        /// <param name="attribute">The attribute name.</param>
        /// <param name="value">The value.</param>
        public virtual void SetAttribute(string attribute, string value)
        {
            // Attributes are stored as ordinary package properties, so attribute names share one
            // map with other properties.
            this.SetValue(attribute, (object)value);
        }

        /// <summary>
        /// Removes all attribute from the current node.
        /// </summary>
        public void ClearAttributes()
        {
            // Removes every property in the package, not only those added through SetAttribute.
            this.ClearProperties();
        }

        /// <summary>
        /// Determines whether the current node contains specified attribute.
        /// </summary>
        /// <param name="attribute">The attribute name.</param>
        /// <returns>
        /// The flag that indicates whether the current CustomPackage contains specified component.
        /// </returns>
        public bool ContainsAttribute(string attribute)
        {
            return this.Contains(attribute);
        }

        /// <summary>
        /// Gets attribute value.
        /// </summary>
        /// <param name="attribute">The attribute name.</param>
        /// <returns>Value of specified attribute or <c>null</c>, if specified attribute was not found.</returns>
        public string GetAttribute(string attribute)
        {
            // A missing attribute yields null instead of throwing.
            if (!this.GetPropertyMap().ContainsKey(attribute))
                return null;
            // The stored value is converted with ToClass<string>, so non-text values come back in
            // converted form.
            return this.GetPropertyMap()[attribute].Value.ToClass<string>();
        }
    }
}
