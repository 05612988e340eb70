/// <summary>
/// Describes a value whose initial value is the standard palette entry.
/// </summary>
internal sealed class DefaultOptions : ValueParserBase
{
    /// <summary>
    /// Gets the key name.
    /// </summary>
    /// <returns>The key name</returns>
    public override string GetKeyName()
    {
        // The key name is looked up from the string table on every call rather than cached.
        return StringDecoder2.GetString(1580379079);
    }

    /// <summary>
    /// Gets the value type.
    /// </summary>
    /// <returns>The value type</returns>
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Color;
    }

    /// <summary>
    /// Always true for this descriptor.
    /// </summary>
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    /// <summary>
    /// Gets the initial value.
    /// </summary>
    /// <returns>The initial value</returns>
    public override CssValue3 GetInitialValue()
    {
        // The initial value is the shared palette entry, not a fresh copy, so callers should not
        // modify it.
        return ValueCatalog.Palette.Standard2;
    }
}
