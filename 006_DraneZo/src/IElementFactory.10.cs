/// <summary>
/// Creates sessions from arguments, a numeric kind and a name, and hands out related helper
/// objects.
/// </summary>
internal interface IElementFactory {
  IDocumentSession2 CreateSession(ArgumentList arguments, ushort kind, string name);
  IXmlSerializer GetDocumentType();
  bib GetAttributeFactory();
  IStreamHost GetStreamHost();
}
