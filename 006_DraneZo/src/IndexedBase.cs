/// <summary>
/// An exception that carries an integer tag, which can be read and replaced. ToString joins a
/// decoded string, the resolved line number and an interpolation element whose domain attribute is
/// the tag.
/// </summary>
internal class IndexedBase : ScriptException2
{
    private int tagValue;

    public IndexedBase(int value, IRowCounter rowCounter) : base(rowCounter)
    {
        tagValue = value;
    }

    internal int GetTagValue()
    {
        return tagValue;
    }

    internal void SetTagValue(int value)
    {
        tagValue = value;
    }

    public override string ToString()
    {
        return StringDecoder2.GetString(1580708301) + ResolveLineNumber() + "<interpolation domain=\"" + tagValue + "\"/>";
    }
}
