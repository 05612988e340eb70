/// <summary>
/// Parser that opens input from a text reader or a byte array, yields header and trailer, loads
/// from a writer and tracks encryption.
/// </summary>
internal interface IDocumentParser
{
  IDocumentWriter2 GetHeader();

  IBoundingRect GetTrailer();

  bool Open(ITextReader p0);

  bool Open(byte[] p0);

  bool Load(IBinaryWriter p0);

  bool TryParse(byte[] p0, ITextReader p1, out IDomElement p2);

  bool IsEncrypted();

  void SetEncrypted(bool p0);
}
