/*
 * Writes a FontResource alone or into a node, channel state or PdfStream, creates streams, and
 * reports an id.
 */
#nullable disable
internal interface IStyleApplier
{
  void Write(FontResource p0);

  void Write(FontResource p0, IDocumentNode3 p1);

  void Write(FontResource p0, IChannelState p1);

  void Write(FontResource p0, PdfStream p1);

  PdfStream CreateStream(IFontHost p0, IDocumentNode3 p1);

  int Id();
}
