/// <summary>
/// Named string record with record-type byte 0x7b; both constructors pass the same string-table
/// name and constant to the base.
/// </summary>
internal sealed class MarkerRecord4 : NamedStringRecord
{
    public MarkerRecord4(byte[] buffer1, int num1 ) : base( buffer1, num1, StringTable.GetString2(-231421375), 0x400000ea)
    {
    }
    public MarkerRecord4() : base( StringTable.GetString2(-231421375), 0x400000ea)
    {
    }
    [global::System.Runtime.CompilerServices.SpecialName]
    protected override byte GetRecordType()
    {
        return (byte)0x7b;
    }
}
