/*
 * Exposes an ordered-list DOM element to script, backs its properties with element attributes, and
 * maps its type attribute to a marker style name.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("HTMLOListElement")]
[Scope(ElementKind.Html)]
internal sealed class OrderedListElement : DomElement
{
    [Tag("compact")]
    public bool Compact
    {
        get
        {
            // Compact is true whenever the attribute is present, whatever its value.
            bool compact = Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey043);
            return compact;
        }
        set
        {
            Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKey043, value);
        }
    }

    [Tag("start")]
    public int Start
    {
        // Start can be set but has no getter, so it cannot be read back through this property.
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey077, value);
        }
    }

    [Tag("type")]
    public string Type
    {
        get
        {
            // Returns an empty string when the attribute is absent.
            return GetAttribute(Config2.CatalogKeys.aiug, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.aiug, value);
        }
    }

    internal string GetMarkerStyle()
    {
        string type = Type;
        // The first listed value and any value that matches none of the five comparisons both
        // yield the same default marker name.
        if (!(type == StringDecoder2.GetString(1580726572)))
        {
            if (type == StringDecoder2.GetString(1580565531))
            {
                return StringDecoder2.GetString(1580449478);
            }
            if (type == StringDecoder2.GetString(1580727373))
            {
                return StringDecoder2.GetString(1580449488);
            }
            if (type == StringDecoder2.GetString(1580674416))
            {
                return StringDecoder2.GetString(1580449506);
            }
            if (type == StringDecoder2.GetString(1580727643))
            {
                return StringDecoder2.GetString(1580449420);
            }
            return StringDecoder2.GetString(1580449328);
        }
        return StringDecoder2.GetString(1580449328);
    }
}
