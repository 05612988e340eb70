/// <summary>
/// Writes one name/value pair to a StreamTableWriter, pairing a fixed decoded name with the label
/// given at construction; GetLabel returns a separate fixed decoded string, not that label.
/// </summary>
sealed class NamedWriter : NamedBase
{
    private readonly string label;

    internal NamedWriter(RenderContext4 a, string b)
        : base(a)
    {
        label = b;
    }

    internal override void WriteTo(StreamTableWriter a)
    {
        string filter = StringDecoder2.GetString(1580293431);
        a.WriteNameValue(filter, this.label);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetLabel()
    {
        return StringDecoder2.GetString(1580293906);
    }
}
