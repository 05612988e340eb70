/*
 * Writes one Connect as a Connect XML element whose attributes are its from and to sheet, cell and
 * part.
 */
using Aspose.Diagram;

internal sealed class ConnectWriter
{
    private Connect connect;
    private XmlStreamWriter writer;

    internal ConnectWriter(Connect connect, XmlStreamWriter xmlWriter)
    {
        this.connect = connect;
        this.writer = xmlWriter;
    }

    internal void Write()
    {
        this.writer.StartElement("Connect");
        this.WriteAttributes();
        this.writer.EndEmptyOrFullElement();
    }

    private void WriteAttributes()
    {
        this.writer.WriteAttribute("FromSheet", this.connect.FromSheet);
        // Cell names are written only when non-empty, while sheets and parts are always written,
        // parts as their integer enum values.
        this.writer.WriteNonEmptyAttribute("FromCell", this.connect.FromCell);
        this.writer.WriteAttribute("FromPart", (int)this.connect.FromPart);
        this.writer.WriteAttribute("ToSheet", this.connect.ToSheet);
        this.writer.WriteNonEmptyAttribute("ToCell", this.connect.ToCell);
        this.writer.WriteAttribute("ToPart", (int)this.connect.ToPart);
    }
}
