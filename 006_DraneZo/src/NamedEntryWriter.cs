/// <summary>
/// A text node that writes its stored name under a fixed table key and reports a fixed table string
/// as its text.
/// </summary>
internal sealed class NamedEntryWriter : TextNodeBase
{
    private readonly string name;

    internal NamedEntryWriter(ElementContext a, string b) : base(a)
    {
        name = b;
    }

    internal override void Write(ElementWriter a)
    {
        a.gkfr(StringTable.amnu(-293390326), name);
    }

    internal override string GetTextValue()
    {
        return StringTable.amnu(-293389849);
    }
}
