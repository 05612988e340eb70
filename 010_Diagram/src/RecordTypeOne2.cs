/// <summary>
/// Text node type with ordinal 1, a looked-up label and code 16597.
/// </summary>
internal sealed class RecordTypeOne2 : TextNodeBase
{
    public RecordTypeOne2() : base(1, StringTable.GetString2(-231421031), 16597)
    {
    }
}
