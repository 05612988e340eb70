/*
 * Holds a primary and a fallback Font and exposes a content-stream buffer.
 */
using DraneZo.Text;

internal interface IFontPair
{
    void SetFonts(Font primary, Font fallback);
    bool HasFonts();
    IContentStreamBuffer GetBuffer();
}
