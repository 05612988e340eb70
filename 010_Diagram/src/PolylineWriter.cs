/// <summary>
/// Writes one PolylineTo element: the element start, then a non-empty attribute and the IX and Del
/// attributes, then X, Y and A value children, and finally EndEmptyOrFullElement. The attributes
/// are written before any child element, as XML requires.
/// </summary>
internal sealed class PolylineWriter
{
    internal PolylineWriter(Aspose.Diagram.PolylineTo polyline, XmlStreamWriter writer)
    {
        this.polyline = polyline;
        this.writer = writer;
    }

    internal void WritePolyline()
    {
        this.writer.StartElement("PolylineTo");
        this.writer.WriteNonEmptyAttribute("↲", "SplineStart");
        this.writer.WriteAttribute("IX", this.polyline.IX);
        this.writer.WriteAttribute("Del", this.polyline.Del);
        this.WriteX();
        this.WriteY();
        this.WriteA();
        this.writer.EndEmptyOrFullElement();
    }

    internal void WriteX()
    {
        this.writer.WriteDoubleValueElement("X", this.polyline.X);
    }

    internal void WriteY()
    {
        this.writer.WriteDoubleValueElement("Y", this.polyline.Y);
    }

    internal void WriteA()
    {
        this.writer.WriteStrValueElement("A", this.polyline.A);
    }

    private Aspose.Diagram.PolylineTo polyline;

    private XmlStreamWriter writer;
}
