/// <summary>
/// A static holder for one short array whose field reference is readonly.
/// </summary>
internal static class LookupTables2 {
    public static readonly short[] Entries;
}
