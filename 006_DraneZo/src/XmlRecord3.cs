/*
 * Builds an XmlRecord3 from one XML element. Child elements nameId, encodingID and String fill the
 * two optional indices and the label, and the attributes size0 and size1 fill the scale and the
 * offset. Names are matched without regard to case. A value that fails to parse leaves its field
 * unchanged: null for the indices, 0 for the doubles.
 */
using System;
using System.Xml;

//Some misc things
internal class XmlRecord3
{
    #region fields
    /// <summary>
    /// Stays null unless a nameId child parses as an unsigned integer; encodingId follows the same
    /// rule.
    /// </summary>
    private uint? nameId;
    private uint? encodingId;
    private string str;
    private double size0;
    private double size1;
    #endregion
    #region properties
    internal uint? GetFirstIndex()
    {
        return nameId;
    }
    internal void SetFirstIndex(uint? value)
    {
        nameId = value;
    }
    internal uint? GetLastIndex()
    {
        return encodingId;
    }
    internal void SetLastIndex(uint? value)
    {
        encodingId = value;
    }
    internal string GetLabel()
    {
        return str;
    }
    internal void SetLabel(string value)
    {
        str = value;
    }
    internal double GetScale()
    {
        return size0;
    }
    internal void SetScale(double value)
    {
        size0 = value;
    }
    internal double GetOffset()
    {
        return size1;
    }
    internal void SetOffset(double value)
    {
        size1 = value;
    }
    #endregion
    #region methods
    internal static XmlRecord3 FromXml(XmlNode node)
    {
        var result = new XmlRecord3();
        // Children and attributes fill different fields, so the order of these two calls does not
        // change the result.
        ParseNode(node, result);
        ParseAttributes(node, result);
        return result;
    }
    private static void ParseNode(XmlNode node, XmlRecord3 result)
    {
        // A later matching child overwrites an earlier one, so the last child that parses wins.
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals("nameId", StringComparison.OrdinalIgnoreCase))
            {
                uint id;
                // Negative or non-numeric text fails TryParse and leaves the index null.
                if (uint.TryParse(child.InnerText, out id))
                    result.SetFirstIndex(id);
            }
            else if (child.LocalName.Equals("encodingID", StringComparison.OrdinalIgnoreCase))
            {
                uint id;
                if (uint.TryParse(child.InnerText, out id))
                    result.SetLastIndex(id);
            }
            else if (child.LocalName.Equals("String", StringComparison.OrdinalIgnoreCase))
            {
                result.SetLabel(child.InnerText);
            }
        }
    }
    private static void ParseAttributes(XmlNode node, XmlRecord3 result)
    {
        // node must be an element, because XmlNode.Attributes is null for other node types.
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals("size0", StringComparison.OrdinalIgnoreCase))
            {
                double d;
                // AllowDecimalPoint alone accepts "2.5" but rejects "-1", "1e3" and surrounding
                // spaces, which leaves the scale at 0.
                if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out d))
                    result.SetScale(d);
            }
            else if (attribute.LocalName.Equals("size1", StringComparison.OrdinalIgnoreCase))
            {
                double d;
                if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out d))
                    result.SetOffset(d);
            }
        }
    }
    #endregion
}
