/// <summary>
/// Font-bearing content node that gives its descriptor, size, three glyph width lists and a glyph
/// table, with an encoding map and parent font that overloads read and replace.
/// </summary>
internal interface IContentNode : IFontHost, IChannelState, IStreamObject, DocumentContext
{
  FontDescriptorData FontDescriptor();

  INumericValue FontSize();

  IMutableNodeList GlyphAdvances();

  IMutableNodeList GlyphWidths();

  IMutableNodeList StoredWidths();

  GlyphMapping EncodingMap();

  void EncodingMap(GlyphMapping map);

  INodeRange ParentFont();

  void ParentFont(INodeRange font);

  OverrideMap GlyphTable();
}
