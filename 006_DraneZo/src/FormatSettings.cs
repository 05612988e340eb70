/*
 * Builds a FormatSettings from one XML element in two passes, children first and then attributes,
 * each matched by local name against keys from StringTable2.ezih, ignoring case. Recognised
 * children are parsed by helper types and either set at once or gathered into two lists that are
 * stored as arrays after the loop. Recognised attributes are parsed as uint, int, double or bool,
 * or kept as text. Three of them are mapped from fixed values to enum members by the Apply
 * helpers. Values that fail to parse, unknown names and unmatched values are skipped, so the
 * matching setting keeps what it held.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// Formatting settings read from an XML node.
/// </summary>
internal sealed class FormatSettings : aaln
{
    /// <summary>
    /// Zero until a parsable unsigned attribute sets it, so 0 also stands for a missing, negative
    /// or non-numeric id.
    /// </summary>
    private uint styleId;

    internal uint GetStyleId()
    {
        return styleId;
    }

    internal void SetStyleId(uint id)
    {
        this.styleId = id;
    }

    /// <summary>
    /// Children are read before attributes, and the new object is returned even when nothing in the
    /// node matched, holding only its defaults.
    /// </summary>
    internal static FormatSettings Load(XmlNode node)
    {
        FormatSettings settings = new FormatSettings();
        LoadChildNodes(node, settings);
        LoadAttributes(node, settings);
        return settings;
    }

    private static void LoadChildNodes(XmlNode node, FormatSettings settings)
    {
        // Items of these two kinds can repeat, so they are gathered here and stored once as arrays
        // after the loop; with no matching children the setters receive empty arrays, not null.
        List<xgu> firstItems = new List<xgu>();
        List<ngz> secondItems = new List<ngz>();

        // Only local names are compared, so a namespace prefix does not affect the match. The
        // first matching branch wins, and any child node matching none, such as text or a comment,
        // is skipped.
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringTable2.ezih(937388502), StringComparison.OrdinalIgnoreCase) == true)
            {
                // This child and the next are both parsed by sam.epaw; only the setter that
                // receives the result differs.
                settings.gunk(sam.epaw(child));
            }
            else if (child.LocalName.Equals(StringTable2.ezih(936956657), StringComparison.OrdinalIgnoreCase) == true)
            {
                settings.gunm(sam.epaw(child));
            }
            else if (child.LocalName.Equals(StringTable2.ezih(936958189), StringComparison.OrdinalIgnoreCase) == true)
            {
                firstItems.Add(xgu.gaxq(child));
            }
            else if (child.LocalName.Equals(StringTable2.ezih(936958195), StringComparison.OrdinalIgnoreCase) == true)
            {
                secondItems.Add(ngz.doct(child));
            }
            else if (child.LocalName.Equals(StringTable2.ezih(937328001), StringComparison.OrdinalIgnoreCase) == true)
            {
                // This branch and the next hand the child's own ChildNodes, not the child itself,
                // to the yce parsers.
                settings.ecuh(yce.gftb(child.ChildNodes));
            }
            else if (child.LocalName.Equals(StringTable2.ezih(936957815), StringComparison.OrdinalIgnoreCase) == true)
            {
                settings.ecuj(yce.gftc(child.ChildNodes));
            }
        }

        // The arrays keep the document order of the matching children.
        settings.guno(firstItems.ToArray());
        settings.gunq(secondItems.ToArray());
    }

    private static void ApplyPrimaryType(FormatSettings settings, XmlAttribute attribute)
    {
        // Values are matched ignoring case; a value matching none of the eleven keys leaves the
        // primary type unchanged.
        if (attribute.Value.Equals(StringTable2.ezih(936671024), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.guog(ysq.piru);
        }
        else if (attribute.Value.Equals(StringTable2.ezih(936673521), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.guog(ysq.rpnvmt);
        }
        else if (attribute.Value.Equals(StringTable2.ezih(937242207), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.guog(ysq.msruzf);
        }
        else if (attribute.Value.Equals(StringTable2.ezih(936674651), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.guog(ysq.plfuwx);
        }
        else if (attribute.Value.Equals(StringTable2.ezih(936675517), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.guog(ysq.rwnuyz);
        }
        else if (attribute.Value.Equals(StringTable2.ezih(936676442), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.guog(ysq.paluxa);
        }
        else if (attribute.Value.Equals(StringTable2.ezih(936677335), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.guog(ysq.hurwcd);
        }
        else if (attribute.Value.Equals(StringTable2.ezih(936958092), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.guog(ysq.eqfelg);
        }
        else if (attribute.Value.Equals(StringTable2.ezih(936736123), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.guog(ysq.eqydet);
        }
        else if (attribute.Value.Equals(StringTable2.ezih(936958106), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.guog(ysq.itwdpk);
        }
        else if (attribute.Value.Equals(StringTable2.ezih(936958096), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.guog(ysq.cdgvwg);
        }
    }

    private static void ApplySecondaryType(FormatSettings settings, XmlAttribute attribute)
    {
        // The key in the second test here is also the second test of ApplyTertiaryType, so one
        // text value maps to omd.dpabce here and to yll.dpabce there.
        if (attribute.Value.Equals(StringTable2.ezih(937211749), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.ecux(omd.dpabce);
        }
        else if (attribute.Value.Equals(StringTable2.ezih(936497542), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.ecux(omd.gduaab);
        }
        else if (attribute.Value.Equals(StringTable2.ezih(936601686), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.ecux(omd.rolgad);
        }
    }

    private static void ApplyTertiaryType(FormatSettings settings, XmlAttribute attribute)
    {
        // As in ApplySecondaryType, three fixed values compared ignoring case select a yll member,
        // and anything else is ignored.
        if (attribute.Value.Equals(StringTable2.ezih(936601677), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.ecuz(yll.bkj);
        }
        else if (attribute.Value.Equals(StringTable2.ezih(936497542), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.ecuz(yll.dpabce);
        }
        else if (attribute.Value.Equals(StringTable2.ezih(936601777), StringComparison.OrdinalIgnoreCase) == true)
        {
            settings.ecuz(yll.wnogh);
        }
    }

    private static void LoadAttributes(XmlNode node, FormatSettings settings)
    {
        // node must be an element: XmlNode.Attributes is null for other node kinds, and the loop
        // would then throw.
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable2.ezih(936620873), StringComparison.OrdinalIgnoreCase) == true)
            {
                uint id;

                // uint.TryParse uses the current culture and rejects negative or out-of-range
                // text, e.g. "-1" or "4294967296", which leaves the style id at its previous
                // value.
                if (uint.TryParse(attribute.Value, out id))
                {
                    settings.SetStyleId(id);
                }
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936650543), StringComparison.OrdinalIgnoreCase) == true)
            {
                uint unsignedValue;

                if (uint.TryParse(attribute.Value, out unsignedValue))
                {
                    settings.guns(unsignedValue);
                }
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936656726), StringComparison.OrdinalIgnoreCase) == true)
            {
                double doubleValue;
                // NumberStyles.AllowDecimalPoint alone permits only digits and one decimal point.
                // "2.5" gives 2.5, while " 2.5", "-2.5", "2,5" and "1e3" all fail and nothing is
                // set. The invariant culture keeps '.' as the separator on any machine.
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out doubleValue) == true)
                {
                    settings.gunu(doubleValue);
                }
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(937181832), StringComparison.OrdinalIgnoreCase) == true)
            {
                bool flag;
                // bool.TryParse takes "true" or "false" in any case, with surrounding whitespace;
                // "1" or "yes" fail and the flag is left unset.
                if (bool.TryParse(attribute.Value, out flag) == true)
                {
                    settings.gunw(flag);
                }
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936603598), StringComparison.OrdinalIgnoreCase) == true)
            {
                bool flag;

                if (bool.TryParse(attribute.Value, out flag) == true)
                {
                    settings.guny(flag);
                }
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936958125), StringComparison.OrdinalIgnoreCase) == true)
            {
                double doubleValue;
                // This uses the same decimal-point-only parsing as above, so signed or exponent
                // forms are dropped.
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out doubleValue) == true)
                {
                    settings.guoa(doubleValue);
                }
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936958136), StringComparison.OrdinalIgnoreCase) == true)
            {
                int intValue;

                // Unlike the double attributes, int.TryParse accepts a leading sign and
                // surrounding whitespace, so " -3 " parses to -3.
                if (int.TryParse(attribute.Value, out intValue) == true)
                {
                    settings.guoc(intValue);
                }
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936958028), StringComparison.OrdinalIgnoreCase) == true)
            {
                int intValue;
                if (int.TryParse(attribute.Value, out intValue) == true)
                {
                    settings.guoe(intValue);
                }
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936789005), StringComparison.OrdinalIgnoreCase) == true)
            {
                // The attribute value, not its name, decides which ysq member is stored.
                ApplyPrimaryType(settings, attribute);
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936697345), StringComparison.OrdinalIgnoreCase) == true)
            {
                bool flag;
                if (bool.TryParse(attribute.Value, out flag) == true)
                {
                    settings.guoi(flag);
                }
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936956091), StringComparison.OrdinalIgnoreCase) == true)
            {
                // This attribute and the other text attributes are stored as given, with no
                // parsing or trimming, and an empty value is stored too.
                settings.ecul(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936656783), StringComparison.OrdinalIgnoreCase) == true)
            {
                settings.ecun(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936956004), StringComparison.OrdinalIgnoreCase) == true)
            {
                bool flag;

                if (bool.TryParse(attribute.Value, out flag) == true)
                {
                    settings.ecup(flag);
                }
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936957120), StringComparison.OrdinalIgnoreCase) == true)
            {
                settings.ecur(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936957699), StringComparison.OrdinalIgnoreCase) == true)
            {
                uint unsignedValue;
                if (uint.TryParse(attribute.Value, out unsignedValue) == true)
                {
                    settings.ecut(unsignedValue);
                }
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(937319207), StringComparison.OrdinalIgnoreCase) == true)
            {
                double doubleValue;
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out doubleValue) == true)
                {
                    settings.ecuv(doubleValue);
                }
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(937211446), StringComparison.OrdinalIgnoreCase) == true)
            {
                // Both Apply calls compare the value against their own small key sets; an
                // unmatched value changes nothing.
                ApplySecondaryType(settings, attribute);
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936957715), StringComparison.OrdinalIgnoreCase) == true)
            {
                ApplyTertiaryType(settings, attribute);
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936956582), StringComparison.OrdinalIgnoreCase) == true)
            {
                double doubleValue;
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out doubleValue) == true)
                {
                    settings.ecvb(doubleValue);
                }
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(937222218), StringComparison.OrdinalIgnoreCase) == true)
            {
                double doubleValue;
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out doubleValue) == true)
                {
                    settings.ecvd(doubleValue);
                }
            }
            else if (attribute.LocalName.Equals(StringTable2.ezih(936956560), StringComparison.OrdinalIgnoreCase) == true)
            {
                settings.ecvf(attribute.Value);
            }
            else
            {
                // The last name check is folded into the same condition as the parse, so an
                // unknown attribute name and an unparsable value both end here with no effect.
                int intValue;
                if (attribute.LocalName.Equals(StringTable2.ezih(936780138), StringComparison.OrdinalIgnoreCase) == true && int.TryParse(attribute.Value, out intValue) == true)
                {
                    settings.ecvh(intValue);
                }
            }
        }
    }
}
