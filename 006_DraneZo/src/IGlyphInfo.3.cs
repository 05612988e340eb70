/// <summary>
/// Describes a glyph by its font, character code and options, with bounds that depend on a page
/// context.
/// </summary>
internal interface IGlyphInfo : IAsyncRenderer
{
bool IsEnabled();
FontDescriptor2 GetFont();
ushort GetCharCode();
GlyphOptions GetOptions();
System.Drawing.RectangleF GetBounds(IPageContext2 color);
} // END interface
