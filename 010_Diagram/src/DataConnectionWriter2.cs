/// <summary>
/// Writes a connection collection as one element. The element carries its NextID as an attribute
/// and the shared header, then each connection in enumeration order through a new
/// DataConnectionWriter.
/// </summary>
internal sealed class DataConnectionWriter2
{
    private Aspose.Diagram.DataConnectionCollection connections;
    private XmlStreamWriter writer;
    internal DataConnectionWriter2(Aspose.Diagram.DataConnectionCollection connectionCollection, XmlStreamWriter xmlWriter)
    {
        connections = connectionCollection;
        writer = xmlWriter;
    }
    internal void WriteConnections()
    {
        writer.WriteBoolLiteral(false);
        writer.StartElement(StringTable.GetString2(-231434261));
        writer.WriteAttribute(StringTable.GetString2(-231434630), (long) connections.NextID);
        AttributeWriter.WriteHeader(writer);
        foreach (Aspose.Diagram.DataConnection connection in connections)
        {
            new DataConnectionWriter(connection, writer).WriteConnection();
        }

        // The element is closed only after every connection has been written inside it.
        writer.EndEmptyOrFullElement();
    }
}
