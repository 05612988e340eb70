/// <summary>
/// Gets and sets a single byte and returns another IByteCursor through Duplicate.
/// </summary>
internal interface IByteCursor
{
    byte GetByte();
    void SetByte(byte value);
    IByteCursor Duplicate();
}
