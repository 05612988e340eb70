/// <summary>
/// Stores 551 in syh and writes value into syg, sized 4 + 2 × length bytes.
/// </summary>
internal sealed class StringRecord6 : RecordBase {
    internal StringRecord6(string value) {
        syh = 551;
        syg = new byte[4 + value.Length * 2];
        int e = 0;
        e = BinaryRecordCodec.WriteNullableString(syg,e, value);
    }
}
