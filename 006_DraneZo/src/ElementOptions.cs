/*
 * Holds per-element options (two flags, a scale and two strings) and builds them from an XML
 * node's attributes. FromXml starts from an instance with every field at its default, so false, 0
 * and null, and ReadAttributes fills only the fields whose attribute names match. Names are
 * compared without regard to case. Attributes that match nothing are ignored, and when two
 * attributes differ only in case, the later one overwrites the earlier value.
 */
using System;
using System.Globalization;
using System.Xml;

internal sealed class ElementOptions
{
    private bool enabled;
    private bool visible;
    /// <summary>
    /// Stays 0 unless a scale attribute parses.
    /// </summary>
    private double scale;
    private string caption;
    private string description;

    internal bool GetEnabled()
    {
        return this.enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal bool GetVisible()
    {
        return this.visible;
    }

    internal void SetVisible(bool value)
    {
        visible = value;
    }

    internal double GetScale()
    {
        return scale;
    }

    internal void SetScale(double value)
    {
        scale = value;
    }

    internal string GetCaption()
    {
        return caption;
    }

    internal void SetCaption(string value)
    {
        caption = value;
    }

    internal string GetDescription()
    {
        return description;
    }

    internal void SetDescription(string value)
    {
        description = value;
    }

    internal static ElementOptions FromXml(XmlNode xn)
    {
        ElementOptions stackConfig = new ElementOptions();
        ReadAttributes(xn, stackConfig);
        return stackConfig;
    }

    /// <summary>
    /// xn must be an element, because XmlNode.Attributes is null for other node kinds. Boolean
    /// values go through bool.TryParse, which accepts true or false in any case with surrounding
    /// whitespace; any other text leaves that flag unchanged.
    /// </summary>
    private static void ReadAttributes(XmlNode xn, ElementOptions stackConfig)
    {
        foreach (XmlAttribute xa in xn.Attributes)
        {
            if (xa.LocalName.Equals(StringDecoder2.GetString(1581227486), StringComparison.OrdinalIgnoreCase))
            {
                bool b;
                if (bool.TryParse(xa.Value, out b))
                {
                    stackConfig.SetEnabled(b);
                }
            }
            else if (xa.LocalName.Equals(StringDecoder2.GetString(1580950129), StringComparison.OrdinalIgnoreCase))
            {
                bool b;
                if (bool.TryParse(xa.Value, out b))
                {
                    stackConfig.SetVisible(b);
                }
            }
            else if (xa.LocalName.Equals(StringDecoder2.GetString(1581227299), StringComparison.OrdinalIgnoreCase))
            {
                double d;
                // AllowDecimalPoint alone with the invariant culture accepts digits and one dot,
                // as in "1.5". A sign, an exponent, a thousands separator or surrounding
                // whitespace makes parsing fail, and scale keeps its earlier value.
                if (double.TryParse(xa.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out d))
                {
                    stackConfig.SetScale(d);
                }
            }
            else if (xa.LocalName.Equals(StringDecoder2.GetString(1580950022), StringComparison.OrdinalIgnoreCase))
            {
                // Caption and description are stored verbatim, and an empty attribute gives an
                // empty string rather than null.
                stackConfig.SetCaption(xa.Value);
            }
            else if (xa.LocalName.Equals(StringDecoder2.GetString(1580252822), StringComparison.OrdinalIgnoreCase))
            {
                stackConfig.SetDescription(xa.Value);
            }
        }
    }
}
