/// <summary>
/// A ConfigNode2 whose two names come from FindItem lookups under table keys, cast to string; its
/// fallback name is a fixed table string that the override also returns.
/// </summary>
internal sealed class NameInfoProvider : ConfigNode2
{
    internal override ConfigNode2 CloneTyped()
    {
        return new NameInfoProvider();
    }

    internal string GetPrimaryName()
    {
        return (string)FindItem(StringTable5.Lookup(-843614926)).fpeg();
    }

    internal string GetSecondaryName()
    {
        return (string)FindItem(StringTable5.Lookup(-844422713)).fpeg();
    }

    internal static string GetFallbackName()
    {
        return StringTable5.Lookup(-844748956);
    }

    internal override string __n16eab3381e3b27ffdec9deab()
    {
        return GetFallbackName();
    }
}
