/*
 * Reads an element's settings from an XML node: one nested child parsed into ParsedAttributes,
 * plus four numeric edges and a label taken from attributes. FromXml creates the object, reads
 * child nodes first and attributes second, and then returns it. Any value that is absent or fails
 * to parse keeps its default of null or 0.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Xml;
using System.Globalization;
using System.Data.SqlTypes;
using System.Security.Cryptography;
using System.Security.Permissions;

internal sealed class ElementSettings {
    private ParsedAttributes node;
    /// <summary>
    /// The four edges are doubles in whatever units the XML supplies; nothing checks that left is
    /// below right, or how top relates to bottom.
    /// </summary>
    private double left;
    private double top;
    private double right;
    private double bottom;
    private string label;
    internal ParsedAttributes GetNode() { return node; }
    internal void SetNode(ParsedAttributes value) { node = value; }
    internal double GetLeft() { return left; }
    internal void SetLeft(double value) { left = value; }
    internal double GetTop() { return top; }
    internal void SetTop(double value) { top = value; }
    internal double GetRight() { return right; }
    internal void SetRight(double value) { right = value; }
    internal double GetBottom() { return bottom; }
    internal void SetBottom(double value) { bottom = value; }
    internal string GetLabel() { return label; }
    internal void SetLabel(string value) { label = value; }
    internal static ElementSettings FromXml(System.Xml.XmlNode source) { ElementSettings settings = new ElementSettings(); ReadChildNodes(source, settings); ReadAttributes(source, settings); return settings; }
    /// <summary>
    /// Names are compared case-insensitively. Only children with the matching local name are
    /// parsed; if several match, each one overwrites the last, so the final match is kept.
    /// </summary>
    private static void ReadChildNodes(System.Xml.XmlNode source, ElementSettings settings) { foreach (System.Xml.XmlNode child in source.ChildNodes) { if (!child.LocalName.Equals(StringDecoder2.GetString(1580925447), System.StringComparison.OrdinalIgnoreCase)) { continue; } settings.SetNode(ParsedAttributes.Parse(child)); } }
    /// <summary>
    /// Numbers are parsed with only AllowDecimalPoint and the invariant culture, so "12.5" is
    /// accepted, while "-3", "1e2", "1,000" or a value with surrounding spaces fails and is
    /// skipped. The label is stored verbatim, without parsing.
    /// </summary>
    private static void ReadAttributes(System.Xml.XmlNode source, ElementSettings settings) { foreach (System.Xml.XmlAttribute attribute in source.Attributes) { if (attribute.LocalName.Equals(StringDecoder2.GetString(1581119378), System.StringComparison.OrdinalIgnoreCase)) { double value;if (!double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out value)) { continue; }settings.SetLeft(value);continue; } if (attribute.LocalName.Equals(StringDecoder2.GetString(1580951671), System.StringComparison.OrdinalIgnoreCase)) { double value;if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out value)) { settings.SetTop(value); } } else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580951578), System.StringComparison.OrdinalIgnoreCase)) { double value;if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out value)) { settings.SetRight(value); } } else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581200229), System.StringComparison.OrdinalIgnoreCase)) { double value;if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out value)) { settings.SetBottom(value); } } else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950478), System.StringComparison.OrdinalIgnoreCase)) { settings.SetLabel(attribute.Value); } } }
}
