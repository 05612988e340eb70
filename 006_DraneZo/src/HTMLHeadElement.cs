/*
 * A script-visible head element. Its only member exposes the profile attribute as a string, which
 * is empty when the attribute is absent.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Represent the head element.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("HTMLHeadElement")]
[Scope(ElementKind.Window)]
internal sealed class HTMLHeadElement : DomElement
{
    #region Properties

    [Tag("profile")]
    public string Profile 
    { 
        get { return this.GetAttribute(Config2.CatalogKeys.Profile, String.Empty); } 
        set { this.SetAttribute(Config2.CatalogKeys.Profile, value); } 
    }

    #endregion
}
