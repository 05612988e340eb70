/*
 * Text fragment node combining geometry, a content run and many styling properties, most typed as
 * AnnotationList. It also exposes border, highlight and underline collections, an action, a link,
 * a destination and an appearance.
 */
using DraneZo.Text;

internal interface ITextFragment : IElementNode2, IDocumentNode, IDataSource
{
    ITextNode GetBounds();
    ITextNode GetMargins();
    /// <summary>
    /// Bounds is the only geometry property with a setter; margins, offset and rect are read-only.
    /// </summary>
    void SetBounds(ITextNode bounds);
    string GetContentKey();
    ITextRun GetContent();
    ITextNode GetOffset();
    AnnotationList GetFillColor();
    efz GetStrokeSettings();
    IShearParams GetTextState();
    AnnotationList GetStrokeColor();
    AnnotationList GetLineStyle();
    AnnotationList GetOpacity();
    AnnotationList GetShadow();
    AnnotationList GetBlendMode();
    AnnotationList GetFontSize();
    AnnotationList GetPattern();
    AnnotationList GetFont();
    AnnotationList GetCharSpacing();
    AnnotationList GetWordSpacing();
    AnnotationList GetLeading();
    IFieldCollection GetBorderStyle();
    IFieldCollection GetHighlight();
    IFieldCollection GetUnderline();
    aaex GetAction();
    /// <summary>
    /// Action and appearance are the only non-geometry properties that can be replaced.
    /// </summary>
    void SetAction(aaex value);
    IPdfDictionary2 GetLink();
    ITextNode GetRect();
    IPdfDictionary2 GetDestination();
    kis GetAppearance();
    void SetAppearance(kis appearance);
    bool IsPrinted();
}
