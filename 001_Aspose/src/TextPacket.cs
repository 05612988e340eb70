/// <summary>
/// Builds a record of type 5097 whose payload holds the given text.
/// </summary>
internal sealed class TextPacket : RecordBase
{
    internal TextPacket(string text)
    {
        RecordType2 = 5097;
        // Two bytes per character plus 8; "abc" gives 14 bytes.
        int len = 8 + text.Length * 2;
        Payload = new byte[len];
        BinaryRecordCodec.WriteEmptyableString(Payload, 4, text);
    }
}
