/*
 * Serializes one connection row as a single XML element through the XmlStreamWriter given at
 * construction: an IX attribute, then child elements holding X, Y, A, B, C and D as doubles.
 * WriteConnection drives the whole sequence, while each single-value writer only adds its child to
 * whatever element is open at the time it is called.
 */
using Aspose.Diagram;

internal sealed class ConnectionWriter
{
    private ConnectionABCD connection;
    private XmlStreamWriter writer;
    internal ConnectionWriter(Aspose.Diagram.ConnectionABCD connection, XmlStreamWriter writer)
    {
        this.connection = connection;
        this.writer = writer;
    }

    internal void WriteConnection()
    {
        writer.StartElement(StringTable.GetString2(-231419251));
        writer.WriteAttribute(StringTable.GetString2(-231419198), this.connection.IX);
        // The six values go out in this fixed order, X, Y, A, B, C, D, after the IX attribute.
        WriteX();
        WriteY();
        WriteA();
        WriteB();
        WriteC();
        WriteD();
        // Pairs with the StartElement above; a single-value writer called after this point would
        // place its element outside the connection.
        writer.EndEmptyOrFullElement();
    }

    internal void WriteX()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231420291), this.connection.X);
    }

    internal void WriteY()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231420323), this.connection.Y);
    }

    internal void WriteA()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231420797), this.connection.A);
    }

    internal void WriteB()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231412290), this.connection.B);
    }

    internal void WriteC()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231422198), this.connection.C);
    }

    internal void WriteD()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231421462), this.connection.D);
    }
}
