/*
 * Builds an element configuration from an XML node. FromXml first reads the child elements (two
 * references, text, sections and blocks) and then the node's attributes. Each child or attribute
 * is matched to a setter by its local name, ignoring case. A value that fails to parse, or that
 * matches none of the expected words, is skipped, so that setter is never called. Unknown names
 * are ignored.
 */
using System;
using System.Globalization;
using System.Xml;

internal sealed class XmlElementModel : ElementConfiguration
{
    /// <summary>
    /// Set only when the matching attribute parses as an unsigned integer, and otherwise left at 0.
    /// </summary>
    private uint flags;

    internal uint GetFlags()
    {
        return flags;
    }

    internal void SetFlags(uint value)
    {
        flags = value;
    }

    internal static XmlElementModel FromXml(XmlNode node)
    {
        XmlElementModel model = new XmlElementModel();
        ParseChildNodes(node, model);
        ParseAttributes(node, model);
        return model;
    }

    private static void ParseChildNodes(XmlNode node, XmlElementModel model)
    {
        // Only direct children are inspected, and when a name repeats, the later child overwrites
        // the earlier value.
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1580950319), StringComparison.OrdinalIgnoreCase))
            {
                model.SetPrimaryRef(ParsedAttributes.Parse(child));
                continue;
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1581031032), StringComparison.OrdinalIgnoreCase))
            {
                model.SetSecondaryRef(ParsedAttributes.Parse(child));
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580951891), StringComparison.OrdinalIgnoreCase))
            {
                model.SetText(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1581094544), StringComparison.OrdinalIgnoreCase))
            {
                // Sections and blocks are built from this child's own children, not from the child
                // itself.
                model.SetSections(PdfHelpers.ParseElements(child.ChildNodes));
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580953257), StringComparison.OrdinalIgnoreCase))
            {
                model.SetBlocks(PdfHelpers.ParseItems(child.ChildNodes));
            }
        }
    }

    /// <summary>
    /// Maps the value to one of two kinds, and any other word leaves the kind unchanged.
    /// </summary>
    private static void ParseKind(XmlElementModel model, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1580238432), StringComparison.OrdinalIgnoreCase))
        {
            model.SetKind(kdp.Primary);
            return;
        }
        if (attribute.Value.Equals(StringDecoder2.GetString(1580951929), StringComparison.OrdinalIgnoreCase))
        {
            model.SetKind(kdp.Secondary);
        }
    }

    /// <summary>
    /// Three-way mapping to left, center or right. The center case uses the same string id as the
    /// center case in ParseAlignment.
    /// </summary>
    private static void ParseMode(XmlElementModel model, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1581206396), StringComparison.OrdinalIgnoreCase))
        {
            model.SetMode(AlignmentMode.Left);
            return;
        }
        if (attribute.Value.Equals(StringDecoder2.GetString(1580336104), StringComparison.OrdinalIgnoreCase))
        {
            model.SetMode(AlignmentMode.Center);
            return;
        }
        if (attribute.Value.Equals(StringDecoder2.GetString(1580251172), StringComparison.OrdinalIgnoreCase))
        {
            model.SetMode(AlignmentMode.Right);
        }
    }

    /// <summary>
    /// Vertical counterpart of ParseMode, mapping to top, center or bottom, and ignoring any other
    /// value.
    /// </summary>
    private static void ParseAlignment(XmlElementModel model, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1580251167), StringComparison.OrdinalIgnoreCase))
        {
            model.SetAlignment(ItemKind4.Top);
            return;
        }
        if (attribute.Value.Equals(StringDecoder2.GetString(1580336104), StringComparison.OrdinalIgnoreCase))
        {
            model.SetAlignment(ItemKind4.Center);
            return;
        }
        if (attribute.Value.Equals(StringDecoder2.GetString(1580251147), StringComparison.OrdinalIgnoreCase))
        {
            model.SetAlignment(ItemKind4.Bottom);
        }
    }

    private static void ParseAttributes(XmlNode node, XmlElementModel model)
    {
        // Attributes is null for nodes that are not elements, so the loop needs an element node.
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231791), StringComparison.OrdinalIgnoreCase))
            {
                uint flagsValue;
                // Uses the current culture and default integer rules: "42" sets 42, while "-1" or
                // "0x10" fail and are ignored.
                if (uint.TryParse(attribute.Value, out flagsValue))
                {
                    model.SetFlags(flagsValue);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581224621), StringComparison.OrdinalIgnoreCase))
            {
                bool flagA;
                // bool.TryParse accepts "true" or "false" in any case with surrounding whitespace.
                // "1" or "yes" fail and are skipped.
                if (bool.TryParse(attribute.Value, out flagA))
                {
                    model.SetFlagA(flagA);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580238492), StringComparison.OrdinalIgnoreCase))
            {
                bool flagB;
                if (bool.TryParse(attribute.Value, out flagB))
                {
                    model.SetFlagB(flagB);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580951822), StringComparison.OrdinalIgnoreCase))
            {
                ParseKind(model, attribute);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949973), StringComparison.OrdinalIgnoreCase))
            {
                // Title and label are copied exactly as written, including empty strings.
                model.SetTitle(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580722739), StringComparison.OrdinalIgnoreCase))
            {
                model.SetLabel(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949914), StringComparison.OrdinalIgnoreCase))
            {
                bool enabled;
                if (bool.TryParse(attribute.Value, out enabled))
                {
                    model.SetEnabled(enabled);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580952958), StringComparison.OrdinalIgnoreCase))
            {
                model.SetCategory(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580953277), StringComparison.OrdinalIgnoreCase))
            {
                uint priority;
                if (uint.TryParse(attribute.Value, out priority))
                {
                    // Wrapped in a nullable for the setter. If the attribute is missing or
                    // invalid, SetPriority is never called.
                    model.SetPriority(new uint?(priority));
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581119378), StringComparison.OrdinalIgnoreCase))
            {
                double width;
                // Only digits and one decimal point are allowed, in the invariant culture: "12.5"
                // parses, while "-3", " 4" or "1e2" fail and leave the width unset.
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out width))
                {
                    model.SetWidth(width);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581205709), StringComparison.OrdinalIgnoreCase))
            {
                ParseMode(model, attribute);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580951885), StringComparison.OrdinalIgnoreCase))
            {
                ParseAlignment(model, attribute);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950488), StringComparison.OrdinalIgnoreCase))
            {
                double offsetX;
                // Offsets also allow a leading sign and surrounding whitespace, so " -2.5 " parses
                // to -2.5. Exponents and thousands separators still fail.
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out offsetX))
                {
                    model.SetOffsetX(offsetX);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581200229), StringComparison.OrdinalIgnoreCase))
            {
                double offsetY;
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out offsetY))
                {
                    model.SetOffsetY(offsetY);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950478), StringComparison.OrdinalIgnoreCase))
            {
                model.SetFormat(attribute.Value);
            }
            else
            {
                int depth;
                // Depth is tried only after every other name has failed to match, and it needs
                // both the name and the parse to succeed. A negative value such as "-1" is
                // accepted and stored.
                if (attribute.LocalName.Equals(StringDecoder2.GetString(1580593946), StringComparison.OrdinalIgnoreCase) && int.TryParse(attribute.Value, out depth))
                {
                    model.SetDepth(depth);
                }
            }
        }
    }
}
