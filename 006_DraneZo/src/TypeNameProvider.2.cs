#nullable disable

/// <summary>
/// Supplies its display name from one string table entry.
/// </summary>
internal sealed class TypeNameProvider : LabelProviderBase
{
    protected override string GetDisplayName() => StringTable5.Lookup(-844704295);
}
