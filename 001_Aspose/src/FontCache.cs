/*
 * Keeps one FontStreamWriter per font name and style combination, created lazily on first request.
 * Refresh later writes every cached font's embedded data into an HTML document writer, in the
 * SortedList's key order.
 */
using System.Collections;
using System.Drawing;

internal sealed class FontCache
{
  private SortedList fonts = new SortedList();

  public FontCache()
  {
  }

  private static string BuildKey(string fontName, FontStyle style)
  {
    // The style's numeric value is appended to the font name, so the same name with different
    // styles gets separate cache entries.
    return fontName + NumberFormatter.FormatInt((int) style);
  }

  internal FontStreamWriter GetFont(FontMetrics font)
  {
    string key = FontCache.BuildKey(font.GetFontName(), font.GetStyleFlags());
    FontStreamWriter writer = this.fonts[(object) key] as FontStreamWriter;
    // Only the first request for a key builds a writer, and later requests reuse it.
    if (writer == null)
    {
      writer = new FontStreamWriter(font);
      this.fonts[(object) key] = (object) writer;
    }
    return writer;
  }

  internal void Refresh(HtmlDocumentWriter documentWriter)
  {
    if (this.fonts.Count == 0)
      return;
    foreach (DictionaryEntry dictionaryEntry in this.fonts)
      ((FontStreamWriter) dictionaryEntry.Value).WriteEmbeddedFont(documentWriter);
  }
}
