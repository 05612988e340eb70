/// <summary>
/// Builds record type 355 from a string, with a body of two bytes per character plus four that
/// WriteNullableString fills.
/// </summary>
internal sealed class StringRecord5 : RecordBase
{
    internal StringRecord5(string text)
    {
        this.RecordType = 355;
        this.Data = new byte[text.Length * 2 + 4];
        int offset = 0;
        offset = BinaryRecordCodec.WriteNullableString(this.Data, offset, text);
    }
}
