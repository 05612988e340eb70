#nullable disable

/// <summary>
/// A config node whose name is fixed; every instance reports the same name through LookupName.
/// </summary>
internal sealed class CloneableName : ConfigNode
{
    /// <summary>
    /// Creates a new instance of this node.
    /// </summary>
    internal override ConfigNode ParentNode()
    {
        // Returns a fresh instance rather than an actual parent node.
        return new CloneableName();
    }

    internal static string LookupName()
    {
        return StringDecoder2.GetString(1580922121);
    }

    internal override string GetName()
    {
        return LookupName();
    }
}
