/*
 * Byte buffer contract with emptiness and read-only checks, byte get and set, text reading,
 * searching, and copying into a graphics state.
 */
using DraneZo;

internal interface IByteBuffer2
{
  bool IsEmpty();

  bool IsReadOnly();

  string ReadText();

  byte[] GetBytes();

  void SetBytes(byte[] data);

  int Find(string value);

  void CopyTo(IGraphicsState state);

  string ToString();
}
