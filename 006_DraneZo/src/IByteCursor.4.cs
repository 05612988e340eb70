/// <summary>
/// Byte cursor that reads and writes its current byte and can Clone itself.
/// </summary>
internal interface IByteCursor
{
    byte GetCurrent();

    void SetCurrent(byte value);

    IByteCursor Clone();
}
