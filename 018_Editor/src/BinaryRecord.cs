/// <summary>
/// Pairs a name string with a raw byte array payload.
/// </summary>
internal sealed class BinaryRecord
{
    private string name;
    private byte[] data;
}
