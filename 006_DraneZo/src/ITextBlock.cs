/*
 * Document object with a name, a label and settable text; it also redeclares ToString.
 */
#nullable disable
internal interface ITextBlock : IDocumentObject
{
  string GetName();

  string GetLabel();

  void SetText(string p0);

  string ToString();
}
