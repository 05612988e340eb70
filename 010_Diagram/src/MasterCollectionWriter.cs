/// <summary>
/// Writes a master collection as one XML element. The element opens with its header attributes,
/// then each master is written inside it by its own writer, in collection order.
/// </summary>
internal sealed class MasterCollectionWriter
{
    // Fields
    private Aspose.Diagram.MasterCollection _masters;
    private XmlStreamWriter _writer;

    // Methods
    internal MasterCollectionWriter(Aspose.Diagram.MasterCollection masters, XmlStreamWriter writer)
    {
        _masters = masters;
        _writer = writer;
    }

    internal void WriteMasters() //Save
    {
        _writer.WriteBoolLiteral(false);
        _writer.StartElement(StringTable.GetString2(-231437246));
        AttributeWriter.WriteHeader(_writer);

        foreach (Aspose.Diagram.Master master in _masters)
        {
            new MasterWriter(master, _writer).Write();
        }
        // Closes the element opened above, after the last master or right after the header when
        // the collection is empty.
        _writer.EndEmptyOrFullElement();
    }
}
