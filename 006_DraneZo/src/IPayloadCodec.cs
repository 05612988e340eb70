/// <summary>
/// Codec that checks whether text or bytes can be decoded, decodes either through a binary writer
/// or into a PdfObject, exposes its encoder and object kind, and keeps a validity flag that callers
/// can read and set.
/// </summary>
internal interface IPayloadCodec
{
  IPropertyAccessor GetEncoder();
  PdfObjectKind GetObjectKind();
  bool CanDecode(ITextSource source);
  bool CanDecode(byte[] data);
  bool Decode(IBinaryWriter writer);
  bool TryDecode(byte[] data, ITextSource source, out PdfObject result);
  bool IsValid();
  void SetValid(bool value);
}
