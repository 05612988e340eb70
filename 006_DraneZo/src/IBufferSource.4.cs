/// <summary>
/// Contract that reports an int size and returns a byte array.
/// </summary>
interface IBufferSource
{
    int GetSize();
    byte[] GetBytes();
}
