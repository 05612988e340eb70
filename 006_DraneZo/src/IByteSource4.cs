/// <summary>
/// Single-method contract that returns a byte array from its implementer.
/// </summary>
internal interface IByteSource4
{
    byte[] Bytes();
}
