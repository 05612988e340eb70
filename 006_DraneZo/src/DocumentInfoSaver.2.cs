/*
 * Saving adds two fixed key-value pairs to the document's Info; the second pair's value is the
 * same string GetFileName returns.
 */
using DraneZo;

internal sealed class DocumentInfoSaver : IDocumentSaver2
{
  public string GetFileName() => StringTable5.Lookup(-844360023);

  public void Save(Document document, Destination destination)
  {
    document.Info.Add(StringTable5.Lookup(-844159663), StringTable5.Lookup(-844159709));
    document.Info.Add(StringTable5.Lookup(-844359867), StringTable5.Lookup(-844360023));
  }
}
