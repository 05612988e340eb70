using System;
using System.Security.Permissions;
using System.Runtime.InteropServices;

/// <summary>
/// Parameter elements, placed within the Applet, APPLET or OBJECT elements,
///  provide named properties that are passed to the Java applet as program parameters.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("HTMLParamElement")]
[Scope(ElementKind.Element)]
internal sealed class HtmlParamElement : DomElement
{
    /// <summary>
    /// Gets or sets the name attribute which is used to name and identify a form element.
    /// </summary>
    [Tag("name")]
    public string Name
    {
        // Each property maps to a catalog attribute key; a missing attribute reads as an empty
        // string, never null.
        get { return GetAttribute(Config2.CatalogKeys.aita, System.String.Empty); }
        set { SetAttribute(Config2.CatalogKeys.aita, value); }
    }
    
    /// <summary>
    /// Gets or sets the type attribute specifying the type of parameter variable.
    /// </summary>
    [Tag("type")]
    public string Type
    {
        // Reads the type attribute, empty when it is not set.
        get { return GetAttribute(Config2.CatalogKeys.aiug, System.String.Empty); }
        set { SetAttribute(Config2.CatalogKeys.aiug, value); }
    }
    
    /// <summary>
    /// Gets or sets the value attribute specifying a value for the parameter.
    /// </summary>
    [Tag("value")]
    public string Value
    {
        // Reads the value attribute, empty when it is not set.
        get { return GetAttribute(Config2.CatalogKeys.CatalogKey040, System.String.Empty); }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey040, value); }
    }

    /// <summary>
    /// Gets or sets the valueType attribute indicating the type of the value attribute.
    /// </summary>
    [Tag("valueType")]
    public string ValueType
    {
        // Reads the valueType attribute, empty when it is not set.
        get { return GetAttribute(Config2.CatalogKeys.CatalogKey081, System.String.Empty); }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey081, value); }
    }
}
