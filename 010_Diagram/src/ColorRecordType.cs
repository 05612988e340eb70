/// <summary>
/// Text node type built from fixed arguments: 6, a string table entry and 16541.
/// </summary>
internal sealed class ColorRecordType : TextNodeBase
{
    public ColorRecordType()
        : base(6, StringTable.GetString2(-231447416), 16541)
    {
    }
}
