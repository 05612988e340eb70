/*
 * Holds a render session's layout, pen and brush options, culture, target, writer and clip region.
 * Text goes out through DrawText, Newline and DrawTextBlock, alongside Begin/End text and block
 * methods and Push/Pop state methods. Underline, StrikeThrough and Emphasize style the text.
 * Surface changes can be committed or discarded, the surface can be cleared, and ApplyTag takes
 * any object.
 */
using System.Drawing;
using System.Globalization;

internal interface IRenderSession
{
    void SetLayout(LayoutInfo layout);
    LayoutInfo GetLayout();
    void SetPen(LoadOptions2 pen);
    LoadOptions2 GetPen();
    void SetBrush(LoadOptions2 brush);
    IElementWriter GetWriter();
    ITextLocalizer GetClipRegion();
    RenderTarget GetTarget();
    bool IsClipped();
    string GetText();
    void BeginText();
    void EndText();
    void SetCulture(CultureInfo culture);
    void BeginBlock();
    void EndBlock();
    void PushState();
    void PopState();
    void DrawText(string text);
    void Newline();
    void DrawTextBlock(int index, string text, string fontName, SizeF size);
    void Underline();
    void StrikeThrough();
    void Emphasize();
    IGraphicsCanvas GetSurface();
    void ClearSurface();
    void CommitChanges();
    void DiscardChanges();
    void ApplyTag(object tag);
}
