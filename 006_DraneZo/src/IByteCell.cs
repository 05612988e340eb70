/// <summary>
/// Wraps one byte that can be read and written, and produces another cell through Clone.
/// </summary>
internal interface IByteCell
{
    byte GetByte();
    void SetByte(byte value);
    IByteCell Clone();
}
