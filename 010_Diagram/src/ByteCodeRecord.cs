/// <summary>
/// Text node subtype passing 0, a string-table entry and 16444 to its base, and reporting an
/// opacity of 122.
/// </summary>
internal sealed class ByteCodeRecord: TextNodeBase {
    
    protected override byte GetOpacity() {
        return 122;
    }
    
    public ByteCodeRecord() : 
            base(0, StringTable.GetString2(-231447810), 16444) {
    }
}
