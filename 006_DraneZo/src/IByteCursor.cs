/// <summary>
/// Cursor holding a byte-sized mode that can be read and replaced, and can be copied through
/// Duplicate.
/// </summary>
internal interface IByteCursor {
    byte GetMode();
    void SetMode(byte mode);
    IByteCursor Duplicate();
}
