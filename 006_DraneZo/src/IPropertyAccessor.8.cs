/// <summary>
/// Writes a PdfObject through a binary writer and returns a long; also reads a value from a text
/// source into a ref PdfObject.
/// </summary>
internal interface IPropertyAccessor
{
  long GetProperty(IBinaryWriter writer, PdfObject value);
  void TryGetProperty(ITextSource source, ref PdfObject value);
}
