/// <summary>
/// Named string record; both constructors pass the same string-table entry and 1073741919 to the
/// base, one also forwarding a byte array and offset.
/// </summary>
internal sealed class KeyedRecord: NamedStringRecord {
    
    public KeyedRecord(byte[] data, int offset) :
            base(data, offset, StringTable.GetString2(-231421774), 1073741919) {
    }
    
    public KeyedRecord() : 
            base(StringTable.GetString2(-231421774), 1073741919) {
    }
}
