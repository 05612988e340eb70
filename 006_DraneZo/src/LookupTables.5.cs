/// <summary>
/// Static holder for one shared array of short entries behind a readonly field.
/// </summary>
static class LookupTables
{
    public static readonly short[] Entries;

}
