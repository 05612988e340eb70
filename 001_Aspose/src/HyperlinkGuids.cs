/// <summary>
/// Holds three strings fetched once from StringTable when the class first initializes.
/// </summary>
internal static class HyperlinkGuids
{
    internal static readonly string PrimaryKey = StringTable.xjd(-301597457);
    internal static readonly string SecondaryKey = StringTable.xjd(-301597484);
    internal static readonly string TertiaryKey = StringTable.xjd(-301597648);
}
