/// <summary>
/// Element reporting exactly two supported names, from NameProvider6 and KeyProvider2; cloning
/// yields a fresh empty instance, and its type name comes from a fixed string table entry.
/// </summary>
internal sealed class SupportedNamesProvider : BaseElement2
{
    internal override string[] GetSupportedNames()
    {
        return new string[2]
        {
            NameProvider6.gbfd(),
            KeyProvider2.goky()
        };
    }

    internal override ConfigNode2 CloneTyped()
    {
        return new SupportedNamesProvider();
    }

    internal static string GetDefaultName()
    {
        return StringTable5.Lookup(-844915175);
    }

    internal override string __n16eab3381e3b27ffdec9deab()
    {
        return GetDefaultName();
    }
}
