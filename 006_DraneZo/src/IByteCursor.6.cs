/// <summary>
/// Reads and writes single bytes and can return a clone as another IByteCursor.
/// </summary>
internal interface IByteCursor {
  byte Read();
  void Write(byte value);
  IByteCursor Clone();
}
