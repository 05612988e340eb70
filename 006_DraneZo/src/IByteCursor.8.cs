/// <summary>
/// Reads and writes a single byte, and Next returns another IByteCursor, so cursors chain.
/// </summary>
internal interface IByteCursor
{
    byte Value();
    void SetValue(byte p0);
    IByteCursor Next();
}
