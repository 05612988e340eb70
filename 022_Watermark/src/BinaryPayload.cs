/// <summary>
/// Pairs a string name with a raw byte array, both kept private.
/// </summary>
internal sealed class BinaryPayload
{
    private string name;
    private byte[] data;
}
