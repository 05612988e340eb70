internal sealed class ThirdRecordType: TextNodeBase {
    
    public ThirdRecordType() : 
            base(2, StringTable.GetString2(-231465650), 16500) {
    }
}
