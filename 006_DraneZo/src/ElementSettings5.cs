/*
 * Builds an element's settings from an XML node. Parse creates an empty instance, fills it from
 * the node's child elements, then from its attributes, and returns it. Each child element and
 * attribute is matched by local name, case-insensitively, against strings fetched from
 * StringDecoder2, and names that match nothing are skipped. Numbers and booleans go through
 * TryParse, so a value that fails to parse leaves the setting as it was instead of throwing. Some
 * matched names fill the fields held here; others go to setters such as SetTitle, SetMode or
 * SetOffsetX that have no field in this class.
 */
using System;
using System.Collections.Generic;
using System.Xml;

#pragma warning disable

/// <summary>
/// Represents the settings of an element read from an XML node.
/// </summary>
internal class ElementSettings5 : XmlConfig
{
    #region Variables
    /// <summary>
    /// Stays null unless ReadChildren meets a matching child element. When several match, the last
    /// one parsed wins.
    /// </summary>
    private ParsedAttributes origin;
    private ParsedAttributes size;
    /// <summary>
    /// ReadChildren always replaces this with an array in document order. After Parse it is never
    /// null, only empty when no child element matched.
    /// </summary>
    private ItemSettings2[] children;
    private ElementSettings3[] resources;

    /// <summary>
    /// Filled from one attribute through SetPriority(uint). A second priority attribute is passed
    /// as a uint?, so it binds to another SetPriority overload and not to the setter below.
    /// </summary>
    private uint priority;
    /// <summary>
    /// Scale and opacity accept only digits and a decimal point in the invariant culture. "0.5"
    /// gives 0.5, but "-0.5", " 0.5" or "0,5" fail and leave the value at 0.
    /// </summary>
    private double scale;
    private bool visible;
    private bool locked;
    private double opacity;
    /// <summary>
    /// Set from its own attribute through SetDepth3. A different attribute calls SetDepth, which is
    /// not this field's setter.
    /// </summary>
    private int depth;
    private int layer;
    /// <summary>
    /// Keeps its default enum value unless ReadKind matches the attribute value.
    /// </summary>
    private ElementKind kind;
    /// <summary>
    /// Set through SetEnabled4. Another attribute calls SetEnabled, a separate setter.
    /// </summary>
    private bool enabled;
    #endregion

    #region Accessors
    /// <summary>
    /// Gets the origin.
    /// </summary>
    internal ParsedAttributes GetOrigin()
    {
        return origin;
    }

    /// <summary>
    /// Sets the origin.
    /// </summary>
    internal void SetOrigin(ParsedAttributes value)
    {
        origin = value;
    }

    /// <summary>
    /// Gets the size.
    /// </summary>
    internal ParsedAttributes GetSize()
    {
        return size;
    }

    /// <summary>
    /// Sets the size.
    /// </summary>
    internal void SetSize(ParsedAttributes value)
    {
        size = value;
    }

    /// <summary>
    /// Gets the child items.
    /// </summary>
    internal ItemSettings2[] GetChildren()
    {
        return children;
    }

    /// <summary>
    /// Sets the child items.
    /// </summary>
    internal void SetChildren(ItemSettings2[] value)
    {
        children = value;
    }

    /// <summary>
    /// Gets the resources.
    /// </summary>
    internal ElementSettings3[] GetResources()
    {
        return resources;
    }

    /// <summary>
    /// Sets the resources.
    /// </summary>
    internal void SetResources(ElementSettings3[] value)
    {
        resources = value;
    }

    /// <summary>
    /// Gets the priority.
    /// </summary>
    internal uint GetPriority2()
    {
        return priority;
    }

    /// <summary>
    /// Sets the priority.
    /// </summary>
    internal void SetPriority(uint value)
    {
        priority = value;
    }

    /// <summary>
    /// Gets the scale.
    /// </summary>
    internal double GetScale()
    {
        return scale;
    }

    /// <summary>
    /// Sets the scale.
    /// </summary>
    internal void SetScale(double value)
    {
        scale = value;
    }

    /// <summary>
    /// Gets a value indicating whether the element is visible.
    /// </summary>
    internal bool GetVisible()
    {
        return visible;
    }

    /// <summary>
    /// Sets a value indicating whether the element is visible.
    /// </summary>
    internal void SetVisible(bool value)
    {
        visible = value;
    }

    /// <summary>
    /// Gets a value indicating whether the element is locked.
    /// </summary>
    internal bool GetLocked()
    {
        return locked;
    }

    /// <summary>
    /// Sets a value indicating whether the element is locked.
    /// </summary>
    internal void SetLocked(bool value)
    {
        locked = value;
    }

    /// <summary>
    /// Gets the opacity.
    /// </summary>
    internal double GetOpacity()
    {
        return opacity;
    }

    /// <summary>
    /// Sets the opacity.
    /// </summary>
    internal void SetOpacity(double value)
    {
        opacity = value;
    }

    /// <summary>
    /// Gets the depth.
    /// </summary>
    internal int GetDepth4()
    {
        return depth;
    }

    /// <summary>
    /// Sets the depth.
    /// </summary>
    internal void SetDepth3(int value)
    {
        depth = value;
    }

    /// <summary>
    /// Gets the layer.
    /// </summary>
    internal int GetLayer()
    {
        return layer;
    }

    /// <summary>
    /// Sets the layer.
    /// </summary>
    internal void SetLayer(int value)
    {
        layer = value;
    }

    /// <summary>
    /// Gets the kind of the element.
    /// </summary>
    internal ElementKind GetKind()
    {
        return kind;
    }

    /// <summary>
    /// Sets the kind of the element.
    /// </summary>
    internal void SetKind(ElementKind value)
    {
        kind = value;
    }

    /// <summary>
    /// Gets a value indicating whether the element is enabled.
    /// </summary>
    internal bool GetEnabled()
    {
        return enabled;
    }

    /// <summary>
    /// Sets a value indicating whether the element is enabled.
    /// </summary>
    internal void SetEnabled4(bool value)
    {
        enabled = value;
    }

    #endregion

    /// <summary>
    /// Reads the data
    /// </summary>
    /// <param name="node">The node to read.</param>
    /// <returns>The element settings.</returns>
    internal static ElementSettings5 Parse(XmlNode node)
    {
        // Each call starts from a fresh instance, so nothing carries over from an earlier parse.
        ElementSettings5 settings = new ElementSettings5();

        // Fills origin, size, child items, resources, sections and blocks from the child elements.
        ReadChildren(node, settings);

        // Then fills the scalar settings from the node's own attributes.
        ReadAttributes(node, settings);

        return settings;
    }

    private static void ReadChildren(XmlNode node, ElementSettings5 settings)
    {
        // Items are collected in document order and copied to arrays at the end. Repeated child
        // elements therefore accumulate instead of replacing each other.
        List<ItemSettings2> childList = new List<ItemSettings2>();
        List<ElementSettings3> resourceList = new List<ElementSettings3>();

        // Every child node is checked, not only elements. A node whose local name matches no key
        // is skipped.
        foreach (XmlNode xmlNode in node.ChildNodes)
        {
            if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1581031032), StringComparison.OrdinalIgnoreCase))
            {
                // A repeated origin element replaces the earlier one, and the same holds for size.
                settings.SetOrigin(ParsedAttributes.Parse(xmlNode));
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580950319), StringComparison.OrdinalIgnoreCase))
            {
                settings.SetSize(ParsedAttributes.Parse(xmlNode));
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580951811), StringComparison.OrdinalIgnoreCase))
            {
                childList.Add(ItemSettings2.Load(xmlNode));
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580951853), StringComparison.OrdinalIgnoreCase))
            {
                resourceList.Add(ElementSettings3.FromXml(xmlNode));
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1581094544), StringComparison.OrdinalIgnoreCase))
            {
                // Sections and blocks are parsed from the children of the matched element, not
                // from the element itself. A repeated element replaces the earlier result.
                settings.SetSections(PdfHelpers.ParseElements(xmlNode.ChildNodes));
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580953257), StringComparison.OrdinalIgnoreCase))
            {
                settings.SetBlocks(PdfHelpers.ParseItems(xmlNode.ChildNodes));
            }
        }

        // Set even when the lists are empty, so both arrays are non-null after Parse.
        settings.SetChildren(childList.ToArray());
        settings.SetResources(resourceList.ToArray());
    }

    /// <summary>
    /// Maps the attribute value, case-insensitively, to one of eleven ElementKind members. The
    /// first match wins, and an unknown value leaves the kind unchanged.
    /// </summary>
    private static void ReadKind(ElementSettings5 settings, XmlAttribute attr)
    {
        if (attr.Value.Equals(StringDecoder2.GetString(1580706923), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind(ElementKind.Batch);
            return;
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1580683341), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind(ElementKind.Simple);
            return;
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1581130201), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind(ElementKind.Frames);
            return;
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1580687131), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind(ElementKind.Layout);
            return;
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1580685425), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind(ElementKind.Segmentation);
            return;
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1580639258), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind(ElementKind.Identification);
            return;
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1580639919), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind(ElementKind.Preprocessing);
            return;
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1580951842), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind(ElementKind.Scanning);
            return;
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1580642107), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind(ElementKind.Recognition);
            return;
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1580951860), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind(ElementKind.Verification);
            return;
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1580952014), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind(ElementKind.Export);
        }
    }

    /// <summary>
    /// Same pattern for three AlignmentMode values. An unknown value leaves the mode as it was.
    /// </summary>
    private static void ReadMode(ElementSettings5 settings, XmlAttribute attr)
    {
        if (attr.Value.Equals(StringDecoder2.GetString(1581206396), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetMode(AlignmentMode.Left);
            return;
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1580336104), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetMode(AlignmentMode.Center);
            return;
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1580251172), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetMode(AlignmentMode.Right);
        }
    }

    /// <summary>
    /// Maps to ItemKind4 Top, Center or Bottom. The center key is fetched with the same id that
    /// ReadMode uses for AlignmentMode.Center, so one word selects center in either attribute.
    /// </summary>
    private static void ReadAlignment(ElementSettings5 settings, XmlAttribute attr)
    {
        if (attr.Value.Equals(StringDecoder2.GetString(1580251167), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetAlignment(ItemKind4.Top);
            return;
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1580336104), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetAlignment(ItemKind4.Center);
            return;
        }
        else if (attr.Value.Equals(StringDecoder2.GetString(1580251147), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetAlignment(ItemKind4.Bottom);
        }
    }

    private static void ReadAttributes(XmlNode node, ElementSettings5 settings)
    {
        // Attributes are matched by local name, so a namespace prefix does not affect matching. A
        // failing TryParse keeps the earlier value.
        foreach (XmlAttribute attr in node.Attributes)
        {
            if (attr.LocalName.Equals(StringDecoder2.GetString(1580727635), StringComparison.OrdinalIgnoreCase))
            {
                uint result;
                // uint.TryParse rejects negatives and values above 4294967295. For example, "-1"
                // leaves priority at 0.
                if (uint.TryParse(attr.Value, out result))
                {
                    settings.SetPriority(result);
                }
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580722842), StringComparison.OrdinalIgnoreCase))
            {
                double result;
                if (double.TryParse(attr.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out result))
                {
                    settings.SetScale(result);
                }
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1581224621), StringComparison.OrdinalIgnoreCase))
            {
                bool result;
                // bool.TryParse takes only "true" or "false" in any letter case, with surrounding
                // whitespace allowed. "1" or "yes" leave the flag false.
                if (bool.TryParse(attr.Value, out result))
                {
                    settings.SetVisible(result);
                }
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580238492), StringComparison.OrdinalIgnoreCase))
            {
                bool result;
                if (bool.TryParse(attr.Value, out result))
                {
                    settings.SetLocked(result);
                }
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580952003), StringComparison.OrdinalIgnoreCase))
            {
                double result;
                if (double.TryParse(attr.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out result))
                {
                    settings.SetOpacity(result);
                }
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580952022), StringComparison.OrdinalIgnoreCase))
            {
                int result;
                // Uses the current culture with the default integer style, so a leading sign and
                // surrounding whitespace are accepted here, unlike the double settings above.
                if (int.TryParse(attr.Value, out result))
                {
                    settings.SetDepth3(result);
                }
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580952034), StringComparison.OrdinalIgnoreCase))
            {
                int result;
                if (int.TryParse(attr.Value, out result))
                {
                    settings.SetLayer(result);
                }
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580571697), StringComparison.OrdinalIgnoreCase))
            {
                // The attribute value, not its name, decides the kind.
                ReadKind(settings, attr);
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580665426), StringComparison.OrdinalIgnoreCase))
            {
                bool result;
                if (bool.TryParse(attr.Value, out result))
                {
                    settings.SetEnabled4(result);
                }
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580949973), StringComparison.OrdinalIgnoreCase))
            {
                // Strings are stored as given, including an empty value.
                settings.SetTitle(attr.Value);
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580722739), StringComparison.OrdinalIgnoreCase))
            {
                settings.SetLabel(attr.Value);
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580949914), StringComparison.OrdinalIgnoreCase))
            {
                bool result;
                if (bool.TryParse(attr.Value, out result))
                {
                    // Goes to SetEnabled, not to SetEnabled4 used by the earlier enabled
                    // attribute.
                    settings.SetEnabled(result);
                }
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580952958), StringComparison.OrdinalIgnoreCase))
            {
                settings.SetCategory(attr.Value);
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580953277), StringComparison.OrdinalIgnoreCase))
            {
                uint result;
                if (uint.TryParse(attr.Value, out result))
                {
                    // Wrapped as uint?, which selects a different SetPriority overload than the
                    // one that fills the priority field.
                    settings.SetPriority(new uint?(result));
                }
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1581119378), StringComparison.OrdinalIgnoreCase))
            {
                double result;
                if (double.TryParse(attr.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out result))
                {
                    settings.SetWidth(result);
                }
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1581205709), StringComparison.OrdinalIgnoreCase))
            {
                ReadMode(settings, attr);
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580951885), StringComparison.OrdinalIgnoreCase))
            {
                ReadAlignment(settings, attr);
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580950488), StringComparison.OrdinalIgnoreCase))
            {
                double result;
                // Unlike scale and opacity, the offsets also allow a leading sign and surrounding
                // whitespace, so " -12.5 " parses to -12.5.
                if (double.TryParse(attr.Value, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out result))
                {
                    settings.SetOffsetX(result);
                }
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1581200229), StringComparison.OrdinalIgnoreCase))
            {
                double result;
                if (double.TryParse(attr.Value, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out result))
                {
                    settings.SetOffsetY(result);
                }
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580950478), StringComparison.OrdinalIgnoreCase))
            {
                // Stored unparsed.
                settings.SetFormat(attr.Value);
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580593946), StringComparison.OrdinalIgnoreCase))
            {
                int val;
                if (int.TryParse(attr.Value, out val))
                {
                    // Goes to SetDepth, not to SetDepth3 used by the earlier depth attribute.
                    settings.SetDepth(val);
                }
            }
        }
    }

}
