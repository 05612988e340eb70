/// <summary>
/// COM-visible contract giving a document's subject, author and keywords, a stream, a font size,
/// and float scaling in both directions.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVersionAttribute((ComVersion)3)]
internal interface IDocumentInfo2
{
  string GetSubject();
  string GetAuthor();
  string GetKeywords();
  System.IO.Stream OpenStream();
  float GetFontSize();
  float DenormalizeFloat(float value);
  float NormalizeFloat(float value);
}
