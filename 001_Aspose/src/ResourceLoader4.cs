/// <summary>
/// Holds a parse context and a record. LoadResourceStream builds an entry name by placing the given
/// name between two fixed strings, looks it up in parseContext.asng, and, if the entry exists,
/// opens its stream and closes it immediately. LoadResourceObject only constructs a SectionHeader
/// and discards it.
/// </summary>
internal sealed class ResourceLoader4
{
    [FieldFlag]
    private ParseContext parseContext;

    [FieldFlag]
    private ProtoRecord record;

    internal ResourceLoader4()
    {
    }

    internal ResourceLoader4(ParseContext context, ProtoRecord protoRecord)
    {
        parseContext = context;
        record = protoRecord;
    }

    internal void LoadResourceStream(string name)
    {
        string text = StringTable.xjd(-301325077) + name + StringTable.xjd(-301280846);
        ArchiveEntry entry = parseContext.asng.aptt(text);
        if (entry == null)
        {
            return;
        }

        System.IO.Stream stream = parseContext.asng.aptk(entry);
        stream.Close();
    }

    internal void LoadResourceObject(IMessageWriter writer)
    {
        new SectionHeader();
    }
}
