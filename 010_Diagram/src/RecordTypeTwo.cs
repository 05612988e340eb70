/// <summary>
/// Text node type with ordinal 2, a looked-up label and code 16620.
/// </summary>
internal sealed class RecordTypeTwo : TextNodeBase
{
    public RecordTypeTwo() : base(2, StringTable.GetString2(-231465721), 16620)
    {
    }
}
