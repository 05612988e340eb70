/*
 * Writes a GradientFill through the XML writer: the direction, angle and enabled flag as value
 * elements, followed by the stops. The stops go inside one container element with a fixed
 * attribute. Each stop is written by its own GradientStopWriter on the same writer, so the
 * elements follow list order.
 */
using Aspose.Diagram;

internal sealed class GradientFillWriter2
{
  private GradientFill fill;
  private XmlStreamWriter writer;

  internal GradientFillWriter2(GradientFill fill, XmlStreamWriter xmlNode)
  {
    this.fill = fill;
    this.writer = xmlNode;
  }

  internal void WriteGradient()
  {
    this.writer.WriteIntValueElement(StringTable.GetString2(-231466564), this.fill.GradientDir);
    this.writer.WriteDoubleValueElement(StringTable.GetString2(-231466614), this.fill.GradientAngle);
    this.writer.WriteBoolValueElement(StringTable.GetString2(-231466606), this.fill.GradientEnabled);
    this.WriteStops();
  }

  internal void WriteStops()
  {
    // With no stops, no container element is written at all, not even an empty one.
    if (this.fill.GradientStops.Count == 0)
      return;
    this.writer.StartElement(StringTable.GetString2(-231419257));
    this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), StringTable.GetString2(-231466543));
    foreach (GradientStop gradientStop in this.fill.GradientStops)
      this.WriteStop(gradientStop);
    // Closes the container opened by StartElement above.
    this.writer.EndEmptyOrFullElement();
  }

  internal void WriteStop(GradientStop gradientStop)
  {
    new GradientStopWriter(gradientStop, this.writer).WriteStop();
  }
}
