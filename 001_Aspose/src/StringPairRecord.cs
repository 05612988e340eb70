/// <summary>
/// Builds record type 490 from a range's two strings after one zero byte, each string taking a
/// 4-byte length and two bytes per character.
/// </summary>
internal sealed class StringPairRecord : RecordBase
{
    internal StringPairRecord(CacheFieldRange range)
    {
        this.syh = 490;
        this.syg = new byte[1 + (4 + range.adis.Length * 2) + (4 + range.adit.Length * 2)];
        int num = 1;
        num = BinaryRecordCodec.WriteEmptyableString(this.syg, num, range.adis);
        num = BinaryRecordCodec.WriteEmptyableString(this.syg, num, range.adit);
    }
}
