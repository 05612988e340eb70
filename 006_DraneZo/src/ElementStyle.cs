/*
 * Builds an ElementStyle from an XML element by reading its child elements first and its
 * attributes second, and passes each recognised value to a setter on the style. Child and
 * attribute names are matched on their local name, ignoring case. Position and the two alignment
 * attributes go through helpers that map text to enum members. Numbers and booleans are read with
 * TryParse, and anything unrecognised or unparsable is dropped without error, keeping the earlier
 * value. The only state declared here is the revision number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

internal sealed class ElementStyle : StyleBase
{
    /// <summary>
    /// Filled from the NumberOfPages attribute.
    /// </summary>
    private uint revision;

    internal uint GetRevision()
    {
        return this.revision;
    }

    internal void SetRevision(uint value)
    {
        this.revision = value;
    }

    /// <summary>
    /// Children are parsed before attributes. Each step sets only the names it recognises and
    /// ignores anything else in the node.
    /// </summary>
    internal static ElementStyle FromXml(XmlNode node)
    {
        ElementStyle style = new ElementStyle();
        ElementStyle.ParseChildren(node, style);
        ElementStyle.ParseAttributes(node, style);
        return style;
    }

    /// <summary>
    /// Element and Field children are gathered in document order and handed over once after the
    /// loop, so the style always receives an array, which is empty when there are none.
    /// StampFormat, TextFormat, Page and PageList call their setter once for each occurrence.
    /// </summary>
    private static void ParseChildren(XmlNode node, ElementStyle style)
    {
        List<StopItem> list = new List<StopItem>();
        List<RecordData> list2 = new List<RecordData>();
        foreach (XmlNode xmlNode in node.ChildNodes)
        {
            // LocalName excludes any namespace prefix, so a prefixed TextFormat child matches as
            // well.
            if (xmlNode.LocalName.Equals("StampFormat", StringComparison.OrdinalIgnoreCase))
            {
                style.gnpk(BorderParser.cutg(xmlNode));
            }
            else if (xmlNode.LocalName.Equals("TextFormat", StringComparison.OrdinalIgnoreCase))
            {
                style.gnpm(BorderParser.cutg(xmlNode));
            }
            else if (xmlNode.LocalName.Equals("Element", StringComparison.OrdinalIgnoreCase))
            {
                list.Add(StopItem.fegr(xmlNode));
            }
            else if (xmlNode.LocalName.Equals("Field", StringComparison.OrdinalIgnoreCase))
            {
                list2.Add(RecordData.Parse(xmlNode));
            }
            else if (xmlNode.LocalName.Equals("Page", StringComparison.OrdinalIgnoreCase))
            {
                // Page and PageList pass the node's child list rather than the node itself.
                style.fugg(ChildParser.cemp(xmlNode.ChildNodes));
            }
            else if (xmlNode.LocalName.Equals("PageList", StringComparison.OrdinalIgnoreCase))
            {
                style.fugi(ChildParser.cemq(xmlNode.ChildNodes));
            }
        }
        style.gnpo(list.ToArray());
        style.gnpq(list2.ToArray());
    }

    /// <summary>
    /// Maps the value, ignoring case, to one of eleven FillMode2 members. A value matching none of
    /// them leaves the style unchanged.
    /// </summary>
    private static void ParsePosition(ElementStyle style, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringTable5.Lookup(-844755877), StringComparison.OrdinalIgnoreCase))
        {
            style.gnqg(FillMode2.Artifact);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844696548), StringComparison.OrdinalIgnoreCase))
        {
            style.gnqg(FillMode2.Background);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844145939), StringComparison.OrdinalIgnoreCase))
        {
            style.gnqg(FillMode2.Top);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844697098), StringComparison.OrdinalIgnoreCase))
        {
            style.gnqg(FillMode2.Bottom);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844694320), StringComparison.OrdinalIgnoreCase))
        {
            style.gnqg(FillMode2.Center);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844695307), StringComparison.OrdinalIgnoreCase))
        {
            style.gnqg(FillMode2.Left);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844694662), StringComparison.OrdinalIgnoreCase))
        {
            style.gnqg(FillMode2.Right);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844455679), StringComparison.OrdinalIgnoreCase))
        {
            style.gnqg(FillMode2.Header);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844693098), StringComparison.OrdinalIgnoreCase))
        {
            style.gnqg(FillMode2.Footer);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844455657), StringComparison.OrdinalIgnoreCase))
        {
            style.gnqg(FillMode2.Pagination);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844455651), StringComparison.OrdinalIgnoreCase))
        {
            style.gnqg(FillMode2.Custom);
        }
    }

    /// <summary>
    /// Left and Right are matched literally and Center through the string table. Other values leave
    /// the alignment as it was.
    /// </summary>
    private static void ParseTextAlignment(ElementStyle style, XmlAttribute attribute)
    {
        if (attribute.Value.Equals("Left", StringComparison.OrdinalIgnoreCase))
        {
            style.fugw(LineCap2.Left);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
        {
            style.fugw(LineCap2.Center);
        }
        else if (attribute.Value.Equals("Right", StringComparison.OrdinalIgnoreCase))
        {
            style.fugw(LineCap2.Right);
        }
    }

    /// <summary>
    /// Start and Both are matched literally and End through the string table. Any other value
    /// changes nothing.
    /// </summary>
    private static void ParseAlignmentType(ElementStyle style, XmlAttribute attribute)
    {
        if (attribute.Value.Equals("Start", StringComparison.OrdinalIgnoreCase))
        {
            style.fugy(TextAlign.Start);
        }
        else if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
        {
            style.fugy(TextAlign.End);
        }
        else if (attribute.Value.Equals("Both", StringComparison.OrdinalIgnoreCase))
        {
            style.fugy(TextAlign.Both);
        }
    }

    /// <summary>
    /// Requires an element node, because XmlNode.Attributes is null for other node kinds and the
    /// loop would throw. A failed parse is skipped silently, so a bad value keeps whatever was set
    /// before.
    /// </summary>
    private static void ParseAttributes(XmlNode node, ElementStyle style)
    {
        foreach (XmlAttribute xmlAttribute in node.Attributes)
        {
            if (xmlAttribute.LocalName.Equals("NumberOfPages", StringComparison.OrdinalIgnoreCase))
            {
                uint num;
                // uint.TryParse rejects negative numbers and fractions, so -1 or 2.5 are ignored.
                if (uint.TryParse(xmlAttribute.Value, out num))
                {
                    style.SetRevision(num);
                }
            }
            else if (xmlAttribute.LocalName.Equals("FirstPageNumber", StringComparison.OrdinalIgnoreCase))
            {
                uint num2;
                if (uint.TryParse(xmlAttribute.Value, out num2))
                {
                    style.gnps(num2);
                }
            }
            else if (xmlAttribute.LocalName.Equals("SpaceBetweenPages", StringComparison.OrdinalIgnoreCase))
            {
                double num3;
                // AllowDecimalPoint on its own with the invariant culture accepts 12.5 but rejects
                // -3, 1e2, 1,000 and surrounding spaces.
                if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out num3))
                {
                    style.gnpu(num3);
                }
            }
            else if (xmlAttribute.LocalName.Equals("ShowPageCount", StringComparison.OrdinalIgnoreCase))
            {
                bool flag;
                // bool.TryParse accepts true or false in any letter case and rejects 1 or yes.
                if (bool.TryParse(xmlAttribute.Value, out flag))
                {
                    style.gnpw(flag);
                }
            }
            else if (xmlAttribute.LocalName.Equals("ShowPagesList", StringComparison.OrdinalIgnoreCase))
            {
                bool flag2;
                if (bool.TryParse(xmlAttribute.Value, out flag2))
                {
                    style.gnpy(flag2);
                }
            }
            else if (xmlAttribute.LocalName.Equals("LeftMargin", StringComparison.OrdinalIgnoreCase))
            {
                double num4;
                if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out num4))
                {
                    style.gnqa(num4);
                }
            }
            else if (xmlAttribute.LocalName.Equals("RightMargin", StringComparison.OrdinalIgnoreCase))
            {
                // RightMargin and LeftMarginUnit are whole numbers read by int.TryParse with the
                // current culture, unlike LeftMargin, which accepts a decimal point.
                int num5;
                if (int.TryParse(xmlAttribute.Value, out num5))
                {
                    style.gnqc(num5);
                }
            }
            else if (xmlAttribute.LocalName.Equals("LeftMarginUnit", StringComparison.OrdinalIgnoreCase))
            {
                int num6;
                if (int.TryParse(xmlAttribute.Value, out num6))
                {
                    style.gnqe(num6);
                }
            }
            else if (xmlAttribute.LocalName.Equals("Position", StringComparison.OrdinalIgnoreCase))
            {
                ElementStyle.ParsePosition(style, xmlAttribute);
            }
            else if (xmlAttribute.LocalName.Equals("Visible", StringComparison.OrdinalIgnoreCase))
            {
                bool flag3;
                if (bool.TryParse(xmlAttribute.Value, out flag3))
                {
                    style.gnqi(flag3);
                }
            }
            else if (xmlAttribute.LocalName.Equals("TagName", StringComparison.OrdinalIgnoreCase))
            {
                // Text attributes are stored as given, including empty strings.
                style.fugk(xmlAttribute.Value);
            }
            else if (xmlAttribute.LocalName.Equals("TagClass", StringComparison.OrdinalIgnoreCase))
            {
                style.fugm(xmlAttribute.Value);
            }
            else if (xmlAttribute.LocalName.Equals("Artifact", StringComparison.OrdinalIgnoreCase))
            {
                bool flag4;
                if (bool.TryParse(xmlAttribute.Value, out flag4))
                {
                    style.fugo(flag4);
                }
            }
            else if (xmlAttribute.LocalName.Equals("ArtifactType", StringComparison.OrdinalIgnoreCase))
            {
                style.fugq(xmlAttribute.Value);
            }
            else if (xmlAttribute.LocalName.Equals("PageIndex", StringComparison.OrdinalIgnoreCase))
            {
                uint value;
                if (uint.TryParse(xmlAttribute.Value, out value))
                {
                    // The setter takes a nullable uint and is called only when parsing succeeds.
                    style.fugs(new uint?(value));
                }
            }
            else if (xmlAttribute.LocalName.Equals("FontSize", StringComparison.OrdinalIgnoreCase))
            {
                double num7;
                if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out num7))
                {
                    style.fugu(num7);
                }
            }
            else if (xmlAttribute.LocalName.Equals("TextAlignment", StringComparison.OrdinalIgnoreCase))
            {
                ElementStyle.ParseTextAlignment(style, xmlAttribute);
            }
            else if (xmlAttribute.LocalName.Equals("TextAlignmentType", StringComparison.OrdinalIgnoreCase))
            {
                ElementStyle.ParseAlignmentType(style, xmlAttribute);
            }
            else if (xmlAttribute.LocalName.Equals("BottomMargin", StringComparison.OrdinalIgnoreCase))
            {
                double num8;
                if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out num8))
                {
                    style.fuha(num8);
                }
            }
            else if (xmlAttribute.LocalName.Equals("TopMargin", StringComparison.OrdinalIgnoreCase))
            {
                double num9;
                if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out num9))
                {
                    style.fuhc(num9);
                }
            }
            else if (xmlAttribute.LocalName.Equals("PageRange", StringComparison.OrdinalIgnoreCase))
            {
                style.fuhe(xmlAttribute.Value);
            }
            else if (xmlAttribute.LocalName.Equals("BackgroundImageOpacity", StringComparison.OrdinalIgnoreCase))
            {
                // There is no range check, so values such as -5 or 500 are stored as given.
                int num10;
                if (int.TryParse(xmlAttribute.Value, out num10))
                {
                    style.fuhg(num10);
                }
            }
        }
    }
}
