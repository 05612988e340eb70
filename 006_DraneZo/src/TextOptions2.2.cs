/// <summary>
/// Holds a name and value: the name comes from a string table lookup and the value starts empty.
/// </summary>
internal sealed class TextOptions2
{
    public string Name = StringTable5.Lookup(-844736497);
    public string Value = string.Empty;
}
