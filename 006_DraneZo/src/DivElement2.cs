/*
 * Script-visible div element that exposes its align attribute as a string property, reading an
 * empty string when the attribute is absent.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLDivElement")]
[Scope(ElementKind.Window)]
internal sealed class DivElement2 : DomElement
{
    [Tag("align")]
    public string Align
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.aito, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.aito, value);
        }
    }
}
