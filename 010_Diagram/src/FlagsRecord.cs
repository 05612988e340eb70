/// <summary>
/// Text node built with fixed base arguments: 1, a string-table name, and 16397.
/// </summary>
internal sealed class FlagsRecord : TextNodeBase
{
    public FlagsRecord()
        : base(1, StringTable.GetString2(-231448275), 16397)
    {
    }
}
