/// <summary>
/// Represents pair name/value.
/// </summary>
internal sealed class NamePair
{
    /// <summary>
    /// Both fields are set once in the constructor and cannot change afterwards.
    /// </summary>
    internal readonly string Name;
    internal readonly string Value;

    internal NamePair(string name, string value)
    {
        Name = name;
        Value = value;
    }
}
