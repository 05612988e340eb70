/// <summary>
/// A prototype component whose registry key is the table string returned by GetDisplayName.
/// CreateNew returns a fresh instance, and GetDependencies returns the keys provided by
/// KeyProvider2 and uxh.
/// </summary>
internal sealed class ProviderDescriptor : BaseElement2
{
    internal override ConfigNode2 CreateNew()
    {
        return new ProviderDescriptor();
    }

    internal static string GetDisplayName()
    {
        return StringTable5.Lookup(-844710464);
    }

    internal override string __n16eab3381e3b27ffdec9deab()
    {
        return GetDisplayName();
    }

    internal override string[] GetDependencies()
    {
        return new[] { KeyProvider2.goky(), uxh.fkqq() };
    }
}
