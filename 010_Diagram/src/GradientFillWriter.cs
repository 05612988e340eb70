/*
 * Writes a GradientFill to an XmlStreamWriter: direction, angle and enabled flag as value
 * elements, then every stop inside one container element.
 */
using Aspose.Diagram;

internal sealed class GradientFillWriter
{
    private Aspose.Diagram.GradientFill fill;
    private XmlStreamWriter writer;

    internal GradientFillWriter(Aspose.Diagram.GradientFill fill, XmlStreamWriter writer)
    {
        this.fill = fill;
        this.writer = writer;
    }

    internal void WriteGradientAttributes()
    {
        writer.WriteValueElement("@9bhDyDRgHVWiDuVYDoHRpT01pGuIDk", fill.GradientDir);
        writer.WriteDoubleValueElement("@9bhDyDRgHVWiDunHVHrDTcU\\VUgHmxVpoS\\vZ`~]uZdo]up", fill.GradientAngle);
        writer.WriteBoolValueElement("@9bhDyDRgHVWiDuGT`TaTmbJyZne", fill.GradientEnabled);
        WriteGradientStops();
    }

    internal void WriteGradientStops()
    {
        // With no stops nothing is written, so no empty container element appears.
        if (fill.GradientStops.Count == 0)
        {
            return;
        }
        writer.StartElement("@9bhDyDRgHVWiDa_uDhpiZckU\\v");
        writer.WriteNonEmptyAttribute("@9bhDyDRgHVWiDa_uDhpiZckU\\v", "@9bhDyDRgHVWiDunHVHrD\\VUgHmxVpoS\\vZ`~]uZdo]up");
        // Each stop is written by its own GradientStopWriter on the shared writer, so stops come
        // out in collection order inside the open container.
        foreach (GradientStop stop in fill.GradientStops)
            WriteGradientStop(stop);
        writer.EndEmptyOrFullElement();
    }

    internal void WriteGradientStop(GradientStop stop)
    {
        new GradientStopWriter(stop, writer).WriteStop();
    }
}
