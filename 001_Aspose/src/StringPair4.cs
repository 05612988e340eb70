/// <summary>
/// Holds two mutable strings, label and content, with no behavior.
/// </summary>
internal sealed class StringPair4
{
    internal string label;
    internal string content;
    public StringPair4()
    {
    }
}
