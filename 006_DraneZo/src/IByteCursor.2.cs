/// <summary>
/// Gets and sets a single byte, and can produce a clone of itself.
/// </summary>
internal interface IByteCursor
{
    byte GetByte();

    void SetByte(byte value);

    IByteCursor Clone();
}
