/*
 * Writes a SplineStart as one element: a fixed attribute, the IX and Del attributes, then X, Y, A,
 * B, C and D as child value elements in that order, before the element is closed. The keys for X
 * through D are the same ones that EllipticalArcMapper uses.
 */
namespace Aspose.Diagram;

internal sealed class SplineStartWriter
{
    private SplineStart splineStart;

    private XmlStreamWriter writer;

    internal SplineStartWriter(SplineStart splineStart, XmlStreamWriter writer)
    {
        this.splineStart = splineStart;
        this.writer = writer;
    }

    internal void WriteSpline()
    {
        writer.StartElement(StringTable.GetString2(-231419251));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231466427), StringTable.GetString2(-231466295));
        writer.WriteAttribute(StringTable.GetString2(-231419198), splineStart.IX);
        writer.WriteAttribute(StringTable.GetString2(-231419205), splineStart.Del);
        WriteX();
        WriteY();
        WriteA();
        WriteB();
        WriteC();
        WriteD();
        writer.EndEmptyOrFullElement();
    }

    internal void WriteX()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231420291), splineStart.X);
    }

    internal void WriteY()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231420323), splineStart.Y);
    }

    internal void WriteA()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231420797), splineStart.A);
    }

    internal void WriteB()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231412290), splineStart.B);
    }

    internal void WriteC()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231422198), splineStart.C);
    }

    internal void WriteD()
    {
        // D alone goes through WriteIntValueElement; the other five values are written as doubles.
        writer.WriteIntValueElement(StringTable.GetString2(-231421462), splineStart.D);
    }
}
