/// <summary>
/// Turns a utz value into an array of bytes.
/// </summary>
interface IByteSerializer
{
    System.Byte[] Serialize(utz value);
}
