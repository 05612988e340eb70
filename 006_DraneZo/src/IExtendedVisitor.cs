/// <summary>
/// Visitor with overloads for annotation elements, link elements and group children.
/// </summary>
internal interface IExtendedVisitor
{
    void Visit(AnnotationElement element);
    void Visit(LinkElement element);
    void Visit(GroupElement.GroupChild element);
}
