/*
 * Exposes an HTML hr element's align, noShade, size and width attributes to script. The three
 * string properties read and write raw attribute values, returning an empty string when an
 * attribute is absent. NoShade reports whether the attribute node exists, not its value.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLHRElement")]
[Scope(ElementKind.Html)]
internal sealed class HorizontalRuleElement : DomElement {
    [Tag("align")]
    public string Align {
        get => GetAttribute(Config2.CatalogKeys.aito, string.Empty);
        set => SetAttribute(Config2.CatalogKeys.aito, value);
    }
    [Tag("noShade")]
    public bool NoShade {
        get => Accessors.HasAttributeNode(this, Config2.CatalogKeys.aiut);
        set => Accessors.ApplyAttribute(this, Config2.CatalogKeys.aiut, value);
    }
    [Tag("size")]
    public string Size {
        get => GetAttribute(Config2.CatalogKeys.aitt, string.Empty);
        set => SetAttribute(Config2.CatalogKeys.aitt, value);
    }
    [Tag("width")]
    public string Width {
        get => GetAttribute(Config2.CatalogKeys.aitf, string.Empty);
        set => SetAttribute(Config2.CatalogKeys.aitf, value);
    }
}
