/// <summary>
/// An entry writer whose key type is always TrueType.
/// </summary>
internal class KindOverride : EntryWriter
{
    [System.Runtime.CompilerServices.SpecialName]
    internal override FontType GetKeyType()
    {
        return FontType.TrueType;
    }
}
