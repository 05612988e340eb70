/// <summary>
/// Writes one NURBSTo row as an XML element. WriteAll opens the element, adds one fixed-value
/// attribute, then the IX and Del attributes. It then writes child value elements for X, Y, A, B, C
/// and D as doubles and E as a string, and closes with EndEmptyOrFullElement. WriteAll fixes this
/// order. Each of the seven internal Write methods writes one element only, so calling one outside
/// WriteAll leaves it without a surrounding start and end.
/// </summary>
internal sealed class NurbsToSerializer
{
    private Aspose.Diagram.NURBSTo nurbsTo;
    private XmlStreamWriter writer;

    internal NurbsToSerializer(Aspose.Diagram.NURBSTo nurbsTo, XmlStreamWriter geom)
    {
        this.nurbsTo = nurbsTo;
        writer = geom;
    }

    internal void WriteAll()
    {
        writer.StartElement(pt.GetString2(-231419251));
        writer.WriteNonEmptyAttribute(pt.GetString2(-231466427), pt.GetString2(-231466315));

        writer.WriteAttribute(pt.GetString2(-231419198), nurbsTo.IX);
        writer.WriteAttribute(pt.GetString2(-231419205), nurbsTo.Del);

        WriteXValue();
        WriteYValue();
        WriteA();
        WriteB();
        WriteC();
        WriteD();
        WriteE();
        writer.EndEmptyOrFullElement();
    }

    internal void WriteXValue()
    {
        writer.WriteDoubleValueElement(pt.GetString2(-231420291), nurbsTo.X);
    }

    internal void WriteYValue()
    {
        writer.WriteDoubleValueElement(pt.GetString2(-231420323), nurbsTo.Y);
    }

    internal void WriteA()
    {
        writer.WriteDoubleValueElement(pt.GetString2(-231420797), nurbsTo.A);
    }

    internal void WriteB()
    {
        writer.WriteDoubleValueElement(pt.GetString2(-231412290), nurbsTo.B);
    }

    internal void WriteC()
    {
        writer.WriteDoubleValueElement(pt.GetString2(-231422198), nurbsTo.C);
    }

    internal void WriteD()
    {
        writer.WriteDoubleValueElement(pt.GetString2(-231421462), nurbsTo.D);
    }

    internal void WriteE()
    {
        writer.WriteStrValueElement(pt.GetString2(-231412528), nurbsTo.E);
    }

}
