/*
 * Builds a shape description from an XML element. The child element selected by a looked-up name
 * becomes a border, and the attributes supply width, height, two offsets and a label. Numbers that
 * fail to parse leave the field unchanged, which is 0 by default.
 */
using System;
using System.Globalization;
using System.Xml;

internal sealed class ShapeNode
{
  private BorderParser child;
  private double width;
  private double height;
  private double offsetX;
  private double offsetY;
  private string label;

  internal BorderParser GetChild() => this.child;

  internal void SetChild(BorderParser A_0) => this.child = A_0;

  internal double GetWidth() => this.width;

  internal void SetWidth(double A_0) => this.width = A_0;

  internal double GetHeight() => this.height;

  internal void SetHeight(double A_0) => this.height = A_0;

  internal double GetOffsetX() => this.offsetX;

  internal void SetOffsetX(double A_0) => this.offsetX = A_0;

  internal double GetOffsetY() => this.offsetY;

  internal void SetOffsetY(double A_0) => this.offsetY = A_0;

  internal string GetLabel() => this.label;

  internal void SetLabel(string A_0) => this.label = A_0;

  internal static ShapeNode Parse(XmlNode A_0)
  {
    ShapeNode node = new ShapeNode();
    // Children are parsed before attributes. The two passes write separate fields, so their order
    // does not change the result.
    ShapeNode.ParseChildren(A_0, node);
    ShapeNode.ParseAttributes(A_0, node);
    return node;
  }

  private static void ParseChildren(XmlNode A_0, ShapeNode A_1)
  {
    foreach (XmlNode current in A_0.ChildNodes)
    {
      // Element names are compared without regard to case. If several children match, each is
      // parsed and the last one becomes the child.
      if (!current.LocalName.Equals(StringTable5.Lookup(-844463857), StringComparison.OrdinalIgnoreCase))
        continue;
      A_1.SetChild(BorderParser.Parse(current));
    }
  }

  private static void ParseAttributes(XmlNode A_0, ShapeNode A_1)
  {
    foreach (XmlAttribute current in A_0.Attributes)
    {
      if (current.LocalName.Equals(StringTable5.Lookup(-844355515), StringComparison.OrdinalIgnoreCase))
      {
        double result;
        // NumberStyles.AllowDecimalPoint accepts only digits and a decimal point. "12.5" parses,
        // but "-3", "1e2" and values with surrounding spaces fail and are skipped.
        if (double.TryParse(current.Value, NumberStyles.AllowDecimalPoint, (IFormatProvider) CultureInfo.InvariantCulture, out result))
          A_1.SetWidth(result);
      }
      else if (current.LocalName.Equals(StringTable5.Lookup(-844455338), StringComparison.OrdinalIgnoreCase))
      {
        double result;
        if (double.TryParse(current.Value, NumberStyles.AllowDecimalPoint, (IFormatProvider) CultureInfo.InvariantCulture, out result))
          A_1.SetHeight(result);
      }
      else if (current.LocalName.Equals(StringTable5.Lookup(-844455319), StringComparison.OrdinalIgnoreCase))
      {
        double result;
        if (double.TryParse(current.Value, NumberStyles.AllowDecimalPoint, (IFormatProvider) CultureInfo.InvariantCulture, out result))
          A_1.SetOffsetX(result);
      }
      else if (current.LocalName.Equals(StringTable5.Lookup(-844196635), StringComparison.OrdinalIgnoreCase))
      {
        double result;
        if (double.TryParse(current.Value, NumberStyles.AllowDecimalPoint, (IFormatProvider) CultureInfo.InvariantCulture, out result))
          A_1.SetOffsetY(result);
      }
      else if (current.LocalName.Equals(StringTable5.Lookup(-844457187), StringComparison.OrdinalIgnoreCase))
      {
        // The label is stored as the raw attribute value, with no parsing.
        A_1.SetLabel(current.Value);
      }
    }
  }
}
