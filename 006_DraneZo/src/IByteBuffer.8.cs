/// <summary>
/// Exposes a byte array that can be read or replaced, plus a PdfObjectType query.
/// </summary>
internal interface IByteBuffer {
  byte[] GetBytes();
  void SetBytes(byte[] bytes);
  PdfObjectType GetObjectType();
}
