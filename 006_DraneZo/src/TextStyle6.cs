using System;
using System.Globalization;
using System.Xml;

/// <summary>
/// Font-resource settings read from one XML node; unknown child elements and attributes are
/// ignored.
/// </summary>
internal class TextStyle6 : XmlConfig
{
    private uint weight;
    internal uint GetWeight()
    {
        return weight;
    }
    internal void SetWeight(uint weight)
    {
        this.weight = weight;
    }
    internal static TextStyle6 Parse(XmlNode node)
    {
        TextStyle6 res = new TextStyle6();
        // Children are read before attributes.
        ParseChildren(node, res);
        ParseAttributes(node, res);
        return res;
    }
    private static void ParseChildren(XmlNode node, TextStyle6 res)
    {
        foreach (XmlNode child in node.ChildNodes)
        {
            // Name and attribute matching ignores case throughout.
            if (child.LocalName.Equals("ttf-name-record", StringComparison.OrdinalIgnoreCase))
            {
                res.SetSections(PdfHelpers.ParseElements(child.ChildNodes));
                continue;
            }

            if (child.LocalName.Equals("fontconfig", StringComparison.OrdinalIgnoreCase))
            {
                res.SetBlocks(PdfHelpers.ParseItems(child.ChildNodes));
                continue;
            }
        }
    }
    private static void ParseMode(TextStyle6 res, XmlAttribute attr)
    {
        // Unrecognised type values leave the mode unchanged rather than raising an error.
        if (attr.Value.Equals("Seac", StringComparison.OrdinalIgnoreCase))
        {
            res.SetMode(AlignmentMode.Seac);
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1580336104), StringComparison.OrdinalIgnoreCase))
        {
            res.SetMode(AlignmentMode.TrueType);
        }
        else if (attr.Value.Equals("Type1", StringComparison.OrdinalIgnoreCase))
        {
            res.SetMode(AlignmentMode.Type1);
        }
    }
    private static void ParseAlignment(TextStyle6 res, XmlAttribute attr)
    {
        // Unrecognised policy values leave the alignment unchanged.
        if (attr.Value.Equals("Base35", StringComparison.OrdinalIgnoreCase))
        {
            res.SetAlignment(ItemKind4.Base35);
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1580336104), StringComparison.OrdinalIgnoreCase))
        {
            res.SetAlignment(ItemKind4.Registered);
        }
        else if (attr.Value.Equals("EmbeddedOnly", StringComparison.OrdinalIgnoreCase))
        {
            res.SetAlignment(ItemKind4.EmbeddedOnly);
        }
    }
    private static void ParseAttributes(XmlNode node, TextStyle6 res)
    {
        foreach (XmlAttribute attr in node.Attributes)
        {
            if (attr.LocalName.Equals("coreId", StringComparison.OrdinalIgnoreCase))
            {
                // Values that are not unsigned integers, including negatives, are skipped silently
                // and the weight keeps its previous value.
                if (!uint.TryParse(attr.Value, out uint coreValue))
                {
                    continue;
                }
                res.SetWeight(coreValue);

                continue;
            }

            if (attr.LocalName.Equals("resKey", StringComparison.OrdinalIgnoreCase))
            {
                res.SetTitle(attr.Value);

                continue;
            }

            if (attr.LocalName.Equals("path", StringComparison.OrdinalIgnoreCase))
            {
                res.SetLabel(attr.Value);
                continue;
            }

            // When the cache value is not "true" or "false", control falls through to the
            // remaining name checks, which do not match, so the attribute is ignored.
            if (attr.LocalName.Equals("cache", StringComparison.OrdinalIgnoreCase) && bool.TryParse(attr.Value, out bool cashing))
            {
                res.SetEnabled(cashing);
                continue;
            }

            if (attr.LocalName.Equals("fontName", StringComparison.OrdinalIgnoreCase))
            {
                res.SetCategory(attr.Value);
                continue;
            }

            if (attr.LocalName.Equals("defaultPid", StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(attr.Value, out uint num))
                {
                    res.SetPriority(num);
                }

                continue;
            }

            if (attr.LocalName.Equals("version", StringComparison.OrdinalIgnoreCase))
            {
                // Decimals are parsed with the invariant culture and AllowDecimalPoint only, so
                // "1.5" is accepted but "-1" or "1e3" is not.
                if (double.TryParse(attr.Value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out double version))
                {
                    res.SetWidth(version);
                }

                continue;
            }

            if (attr.LocalName.Equals("type", StringComparison.OrdinalIgnoreCase))
            {
                ParseMode(res, attr);
                continue;
            }

            if (attr.LocalName.Equals("assemblyPolicy", StringComparison.OrdinalIgnoreCase))
            {
                ParseAlignment(res, attr);
                continue;
            }

            if (attr.LocalName.Equals("scale", StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(attr.Value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out double scale))
                {
                    res.SetOffsetX(scale);
                }

                continue;
            }

            if (attr.LocalName.Equals("alpha", StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(attr.Value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out double alpha))
                {
                    res.SetOffsetY(alpha);
                }

                continue;
            }

            if (attr.LocalName.Equals(StringDecoder2.GetString(1580950478), StringComparison.OrdinalIgnoreCase))
            {
                res.SetFormat(attr.Value);
                continue;
            }

            // This check is last and has no continue because no other check follows it.
            if (attr.LocalName.Equals("subFontIndex", StringComparison.OrdinalIgnoreCase))
            {
                if (int.TryParse(attr.Value, out int val))
                {
                    res.SetDepth(val);
                }
            }
        }
    }
}
