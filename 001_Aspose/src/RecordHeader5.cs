/// <summary>
/// Builds a type 2116 record whose payload has 8 bytes plus two bytes per label character, with the
/// label written at offset 4.
/// </summary>
internal sealed class RecordHeader5 : RecordBase
{
    internal RecordHeader5(OlapSettings settings)
    {
        RecordType2 = 2116;
        int size = 8 + settings.label.Length * 2;
        Payload = new byte[size];
        BinaryRecordCodec.WriteNullableString(Payload, 4, settings.label);
    }
}
