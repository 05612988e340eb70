/// <summary>
/// Holds a byte count and a ConversionState5 payload as plain mutable get/set pairs with no checks.
/// </summary>
internal sealed class ConversionState3
{
    private long size;
    private ConversionState5 reference;

    public ConversionState3()
    {
    }

    public long GetByteCount() => size;
    public void SetByteCount(long value) => size = value;
    public ConversionState5 GetPayload() => reference;
    public void SetPayload(ConversionState5 value) => reference = value;
}
