/// <summary>
/// Holds a name, a value, a quoted flag and a list of strings that starts empty.
/// </summary>
internal sealed class StringBundle
{
    internal System.Collections.Generic.List<string> Items;
    internal string Name;
    internal string Value;
    internal bool IsQuoted;

    internal StringBundle()
    {
        Items = new System.Collections.Generic.List<string>();
    }
}
