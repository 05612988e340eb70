/// <summary>
/// Supplies one name, taken from FontResolver2.GetDefaultFamilyName, and a fixed default name of
/// "Serif"; CreateInstance returns a new DescriptorProvider2.
/// </summary>
internal sealed class DescriptorProvider2 : VersionedProtocolBase
{
    internal override ConfigNode2 CreateInstance()
    {
        return new DescriptorProvider2();
    }

    internal override string[] GetNames()
    {
        return new string[] { FontResolver2.GetDefaultFamilyName() };
    }

    internal static string GetDisplayName()
    {
        return @"Serif";
    }

    internal override string GetDefaultName()
    {
        return GetDisplayName();
    }
}
