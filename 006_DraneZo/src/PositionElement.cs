/*
 * Writes a named transform with integer coordinates through a format string taken from the string
 * table.
 */
using System.Drawing;

#nullable disable

internal sealed class PositionElement
{
  private readonly string transformName;
  private PointF dimensions = PointF.Empty;

  internal PositionElement(string transformName, PointF dims)
  {
    this.transformName = transformName;
    this.dimensions = dims;
  }

  internal void WriteTo(GraphicsWriter g)
  {
    // The int cast truncates toward zero, so 12.9 becomes 12 and -3.7 becomes -3. The text is
    // culture-invariant.
    string vid1 = TextConvert.ToInvariantString((int) this.dimensions.X);
    string vid2 = TextConvert.ToInvariantString((int) this.dimensions.Y);
    g.WriteFormatted(StringTable5.Lookup(-845085169), this.transformName, vid1, vid2);
  }
}
