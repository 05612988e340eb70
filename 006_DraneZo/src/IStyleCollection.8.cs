/// <summary>
/// Element node holding AnnotationList style layers. Primary, border, shadow, highlight, underline
/// and strike each have a getter and a setter. The frame is an IElementList with its own getter and
/// setter, while GetAll has no setter.
/// </summary>
internal interface IStyleCollection : IElementNode2, IDocumentNode, IDataSource
{
    AnnotationList GetAll();
    AnnotationList GetPrimary();
    void SetPrimary(AnnotationList p0);
    IElementList GetFrame();
    void SetFrame(IElementList p0);
    AnnotationList GetBorder();
    void SetBorder(AnnotationList p0);
    AnnotationList GetShadow();
    void SetShadow(AnnotationList p0);
    AnnotationList GetHighlight();
    void SetHighlight(AnnotationList p0);
    AnnotationList GetUnderline();
    void SetUnderline(AnnotationList p0);
    AnnotationList GetStrike();
    void SetStrike(AnnotationList p0);
}
