/// <summary>
/// A name and value pair, with two shared tag strings looked up from StringTable.
/// </summary>
internal sealed class CustomPropertyItem
{
    public string Name;
    public string Value;

    public static readonly string NameTag = StringTable.GetString(-301424711);
    public static readonly string ValueTag = StringTable.GetString(-301424727);
}
