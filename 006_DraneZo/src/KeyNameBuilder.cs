/// <summary>
/// Builds key strings from a lowercased prefix taken from the given aiw. Each getter appends one or
/// two fixed lookup suffixes, and the nested and alternate keys extend the prefixed or base key.
/// </summary>
internal abstract class KeyNameBuilder
{
    private readonly string prefix;

    protected KeyNameBuilder(aiw type)
    {
        // ToLowerInvariant keeps the prefix the same whatever the current culture is.
        prefix = type.__n66c50a9713a01a8922d97bdf().ToLowerInvariant();
    }

    protected string GetSuffixedKeyA()
    {
        return prefix + StringTable5.Lookup(-844996137);
    }

    protected string GetSuffixedKeyB()
    {
        return prefix + StringTable5.Lookup(-844996136);
    }

    protected string GetSuffixedKeyC()
    {
        return prefix + StringTable5.Lookup(-844996119);
    }

    protected string GetSuffixedKeyD()
    {
        return prefix + StringTable5.Lookup(-844996104);
    }

    protected string GetPrefixedKey()
    {
        return prefix + StringTable5.Lookup(-844996215);
    }

    /// <summary>
    /// Ends with the same suffix as GetSuffixedKeyD and GetNestedBaseKey.
    /// </summary>
    protected string GetNestedKey()
    {
        return GetPrefixedKey() + StringTable5.Lookup(-844996104);
    }

    protected string GetBaseKey()
    {
        return prefix + StringTable5.Lookup(-844996196);
    }

    protected string GetNestedBaseKey()
    {
        return GetBaseKey() + StringTable5.Lookup(-844996104);
    }

    protected string GetAlternateKey()
    {
        return GetBaseKey() + StringTable5.Lookup(-844996178);
    }
}
