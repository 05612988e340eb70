/// <summary>
/// Visitor that receives one callback per element kind, such as text, images, paths, forms, tables,
/// fields and named values. Several callbacks come in start and end pairs taking the same argument
/// type: VisitBox and VisitBoxEnd, VisitFrame and VisitFrameEnd, VisitMarker and VisitMarkerEnd,
/// VisitList and VisitListEnd. VisitEnd and VisitDone take no argument, and it also evaluates
/// expressions through IExpressionEvaluator.
/// </summary>
internal interface IContentVisitor : IExpressionEvaluator {
    void VisitBox(PageModel page);
    void VisitBoxEnd(PageModel page);
    void VisitText(TextFragment text);
    void VisitImage(ImageElement image);
    void VisitObject(object item);
    void VisitPath(PathElement path);
    void VisitAnnotation(object annotation);
    void VisitChildren(object parent, ObjectList<object> children);
    void VisitList(ObjectList<object> items);
    void VisitForm(FormElement form);
    void VisitLayout(LayoutContext context);
    void VisitStyle(PageInfo info);
    void VisitTable(TableElement table);
    void VisitField(TextLine line, object value, bool last);
    void VisitEnd();
    void VisitListEnd(ObjectList<object> items);
    void VisitNamed(string name, object value);
    void VisitFrame(Section section);
    void VisitFrameEnd(Section section);
    void VisitGroup(Element2 element);
    void VisitMarker(LineGroup group);
    void VisitMarkerEnd(LineGroup group);
    void VisitValue(TextLine line, object value);
    void VisitDone();
}
