/// <summary>
/// Stores one byte array; the getter returns the stored reference without copying it.
/// </summary>
internal sealed class PayloadHolder2
{
    private byte[] payload;

    public byte[] GetPayload()
    {
        byte[] result = payload;
        return result;
    }

    public void SetPayload(byte[] value)
    {
        payload = value;
    }
}
