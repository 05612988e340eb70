/// <summary>
/// Callback contract covering operators given a LayoutContext and resources such as color spaces,
/// fonts, shadings, images, forms, paths, graphics states and patterns. It also covers annotations,
/// actions, events, links with separate start and end calls, collections, named values and node
/// values. The operator and node-value callbacks each have a variant with an extra bool. Finish and
/// VisitEnd take no arguments.
/// </summary>
internal interface IPdfVisitor : aaei
{
    void VisitOperatorWithFlag(LayoutContext context, bool flag);
    void VisitOperator(LayoutContext context);
    void VisitColorSpace(mfj colorSpace);
    void VisitFont(qgp font);
    void VisitTextObject(object textObject);
    void VisitShading(qmp shading);
    void VisitImage(object image);
    void VisitForm(object form, Collection<object> resources);
    void VisitForms(Collection<object> forms);
    void VisitPath(taq path);
    void VisitGraphicsState(via state);
    void VisitPattern(awu pattern);
    void VisitAnnotation(tmr annotation);
    void VisitNodeValueWithFlag(qwv node, object value, bool flag);
    void Finish();
    void VisitCollection(Collection<object> items);
    void VisitNamedValue(string name, object value);
    void VisitAction(kfj action);
    void VisitEvent(kfj evt);
    void VisitContent(Column column);
    void VisitLink(htl link);
    void VisitLinkEnd(htl link);
    void VisitNodeValue(qwv node, object value);
    void VisitEnd();
}
