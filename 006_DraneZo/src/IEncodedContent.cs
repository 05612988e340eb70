/// <summary>
/// Getter-only view of encoded content: payload, header, compression flag, filter and length.
/// </summary>
[ComVersionAttribute((ComVersion)2)]
internal interface IEncodedContent
{
  byte[] GetData();
  byte[] GetHeader();
  bool IsCompressed();
  ColorSet GetFilter();
  int GetLength();
}
