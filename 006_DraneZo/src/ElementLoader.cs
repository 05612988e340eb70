/*
 * Builds an ElementLoader from an XML node by reading its child nodes first and its attributes
 * second, with every name matched case-insensitively. Matching children fill sections and frames
 * through ChildParser. Matching attributes are stored through setters: the ordinal is kept in this
 * class and the rest through the inherited XmlSettings setters. Text attributes are stored as
 * given. Numeric and boolean attributes are stored only when they parse, and unknown names or
 * unparseable values are skipped without error. Load expects an element node, because it iterates
 * node.Attributes.
 */
using System;
using System.Globalization;
using System.Xml;

internal class ElementLoader : XmlSettings
{
    /// <summary>
    /// Holds only the value most recently parsed from the ordinal attribute, and stays 0 when no
    /// such attribute parses.
    /// </summary>
    private uint ordinal;

    internal uint GetOrdinal()
    {
        return ordinal;
    }
    
    internal void SetOrdinal(uint value)
    {
        ordinal = value;
    }

    internal static ElementLoader Load(XmlNode node)
    {
        ElementLoader loader = new ElementLoader();
        // Attributes are applied after the children, so attribute setters come last on the shared
        // loader.
        ReadChildNodes(node, loader);
        ReadAttributes(node, loader);
        return loader;
    }
    
    private static void ReadChildNodes(XmlNode node, ElementLoader loader)
    {
        // Each matching child calls its setter again, so a repeated child leaves the result of the
        // later call.
        foreach (XmlNode current in node.ChildNodes)
        {
            if (current.LocalName.Equals(StringTable5.Lookup(-844363481), StringComparison.OrdinalIgnoreCase))
            {
                loader.SetSections(ChildParser.ParseSections(current.ChildNodes));
                continue;
            }

            if (current.LocalName.Equals(StringTable5.Lookup(-844455684), StringComparison.OrdinalIgnoreCase))
                loader.SetFrames(ChildParser.ParseFrames(current.ChildNodes));
        }
    }
    
    private static void ApplyLineCap(ElementLoader loader, XmlAttribute attribute)
    {
        // Only the three recognised values change the mode, and any other value leaves it as it
        // was.
        if (attribute.Value.Equals(StringTable5.Lookup(-844184696), StringComparison.OrdinalIgnoreCase))
        {
            loader.SetMode(LineCap2.Butt);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
        {
            loader.SetMode(LineCap2.Round);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-845079303), StringComparison.OrdinalIgnoreCase))
        {
            loader.SetMode(LineCap2.Square);
        }
    }
    
    private static void ApplyTextAlign(ElementLoader loader, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringTable5.Lookup(-845079328), StringComparison.OrdinalIgnoreCase))
        {
            loader.SetKind(TextAlign.Left);
            return;
        }

        // This uses the same looked-up text that selects Round in ApplyLineCap.
        if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
        {
            loader.SetKind(TextAlign.Center);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-845079332), StringComparison.OrdinalIgnoreCase))
        {
            loader.SetKind(TextAlign.Right);
        }
    }
    
    private static void ReadAttributes(XmlNode node, ElementLoader loader)
    {
        foreach (XmlAttribute current in node.Attributes)
        {
            // The first name tested is the ordinal attribute, which is handled after the chain
            // below. Every other name goes through the chain and then continues.
            if (!current.LocalName.Equals(StringTable5.Lookup(-844457454), StringComparison.OrdinalIgnoreCase))
            {
                if (current.LocalName.Equals(StringTable5.Lookup(-844457688), StringComparison.OrdinalIgnoreCase))
                {
                    loader.SetLabel(current.Value);
                }
                else if (current.LocalName.Equals(StringTable5.Lookup(-844739806), StringComparison.OrdinalIgnoreCase))
                {
                    loader.SetAuthor(current.Value);
                }
                else if (current.LocalName.Equals(StringTable5.Lookup(-844457495), StringComparison.OrdinalIgnoreCase))
                {
                    // bool.TryParse accepts true or false in any letter case, so "True" is stored
                    // and "yes" is ignored.
                    if (bool.TryParse(current.Value, out var flag))
                        loader.SetFlag(flag);
                }
                else if (current.LocalName.Equals(StringTable5.Lookup(-844454579), StringComparison.OrdinalIgnoreCase))
                {
                    loader.SetCode(current.Value);
                }
                else if (current.LocalName.Equals(StringTable5.Lookup(-844455808), StringComparison.OrdinalIgnoreCase))
                {
                    if (uint.TryParse(current.Value, out var version))
                        loader.SetVersion(version);
                }
                else if (current.LocalName.Equals(StringTable5.Lookup(-844355515), StringComparison.OrdinalIgnoreCase))
                {
                    // AllowDecimalPoint alone rejects signs, exponents, thousands separators and
                    // surrounding spaces. "1.5" stores 1.5, while "-1.5" and " 2" are dropped.
                    if (double.TryParse(current.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var scale))
                        loader.SetScale(scale);
                }
                else if (current.LocalName.Equals(StringTable5.Lookup(-844184743), StringComparison.OrdinalIgnoreCase))
                {
                    ApplyLineCap(loader, current);
                }
                else if (current.LocalName.Equals(StringTable5.Lookup(-844455792), StringComparison.OrdinalIgnoreCase))
                {
                    ApplyTextAlign(loader, current);
                }
                else if (current.LocalName.Equals(StringTable5.Lookup(-844457173), StringComparison.OrdinalIgnoreCase))
                {
                    if (double.TryParse(current.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var rate))
                        loader.SetRate(rate);
                }
                else if (current.LocalName.Equals(StringTable5.Lookup(-844196635), StringComparison.OrdinalIgnoreCase))
                {
                    if (double.TryParse(current.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var offset))
                        loader.SetOffset(offset);
                }
                else if (current.LocalName.Equals(StringTable5.Lookup(-844457187), StringComparison.OrdinalIgnoreCase))
                {
                    loader.SetNote(current.Value);
                }
                else if (current.LocalName.Equals(StringTable5.Lookup(-844868219), StringComparison.OrdinalIgnoreCase) && int.TryParse(current.Value, out var level))
                {
                    loader.SetLevel(level);
                }

                continue;
            }

            // A value that does not parse as a uint, such as "-1" or "abc", leaves the earlier
            // ordinal in place.
            if (!uint.TryParse(current.Value, out var parsedOrdinal))
                continue;
            loader.SetOrdinal(parsedOrdinal);
        }
    }
}
