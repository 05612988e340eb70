/// <summary>
/// Reads single bytes, optionally at an offset, and strings from a buffer; reports length,
/// position, capacity and offset; can reset; is disposable and carries a title.
/// </summary>
internal interface IBufferReader : System.IDisposable, IHasTitle
{
  int GetBufferLength();

  int GetBufferPosition();

  int GetBufferCapacity();

  int GetBufferOffset();

  void ResetBuffer();

  int ReadByte();

  int ReadByte(int offset);

  string ReadString(int offset, int length);
}
