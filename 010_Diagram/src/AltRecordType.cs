/// <summary>
/// Text node subtype passing 0, a string-table entry and 16461 to its base.
/// </summary>
internal sealed class AltRecordType: TextNodeBase {
    
    public AltRecordType() : 
            base(0, StringTable.GetString2(-231447865), 16461) {
    }
}
