/// <summary>
/// Named string record with a fixed name and code for both constructors, reporting record type
/// 0x7b.
/// </summary>
internal sealed class MarkerRecord7:NamedStringRecord{
public MarkerRecord7(byte[] data, int start):base(data,start,StringTable.GetString2(-231465554),1073742075) {
}
public MarkerRecord7():base(StringTable.GetString2(-231465554),1073742075) {
}

override protected byte GetRecordType() {
return 0x7b;
}
}
