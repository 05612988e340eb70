using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Both SetProperty overloads carry the DomName "setProperty", so they map to one DOM name; the
    /// second adds a priority.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [ElementMarker]
    [DomName("CSSStyleDeclaration")]
    [Config(ElementFlags.Interface | ElementFlags.Exposed)]
    internal interface ICssStyleDeclaration : System.Collections.Generic.IEnumerable<string>, ICssStyle
    {
        /// <summary>
        /// Gets or sets the textual representation of the declaration.
        /// </summary>
        [DomName("cssText")]
        string CssText { get; set; }

        /// <summary>
        /// Gets the value of the given property.
        /// </summary>
        /// <param name="propertyName">The property name to return the value of.</param>
        [DomName("getPropertyValue")]
        string GetPropertyValue(string propertyName);

        /// <summary>
        /// Gets the CSS value data of the given property.
        /// </summary>
        /// <param name="propertyName">The property name to return data for.</param>
        /// <returns>The CSS value data of the given property.</returns>
        [DomName("getPropertyCSSValue")]
        CssValue GetPropertyCssValue(string propertyName);

        /// <summary>
        /// Removes the given property.
        /// </summary>
        /// <param name="propertyName">The property name to remove.</param>
        [DomName("removeProperty")]
        string RemoveProperty(string propertyName);

        /// <summary>
        /// Gets the priority of the given property.
        /// </summary>
        /// <param name="propertyName">The property name to return the priority of.</param>
        [DomName("getPropertyPriority")]
        string GetPropertyPriority(string propertyName);

        /// <summary>
        /// Sets a new value to the given property.
        /// </summary>
        /// <param name="propertyName">The property name to set a new value for.</param>
        /// <param name="value">The value to set.</param>
        [DomName("setProperty")]
        void SetProperty(string propertyName, string value);

        /// <summary>
        /// Sets a new value to the given property.
        /// </summary>
        /// <param name="propertyName">The property name to set a new value for.</param>
        /// <param name="value">The value to set.</param>
        /// <param name="priority">Sets the new priority.</param>
        [DomName("setProperty")]
        void SetProperty(string propertyName, string value, string priority);

        /// <summary>
        /// Gets the length of the declaration.
        /// </summary>
        [DomName("length")]
        int Length2 { get; }

        /// <summary>
        /// Gets the property at the specific index.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Item")]
        [DomName("item")]
        string this[int index] { get; }

        /// <summary>
        /// Gets corresponding rule.
        /// </summary>
        [DomName("parentRule")]
        [efo]
        ICssRule2 ParentRule2 { get; }
    }
}
