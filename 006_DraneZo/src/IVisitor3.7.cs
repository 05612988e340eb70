/// <summary>
/// Visitor with overloads for text, image, path, group and form elements.
/// </summary>
internal interface IVisitor3
{
    void Visit(TextElement element);
    void Visit(ImageElement element);
    void Visit(PathElement element);
    void Visit(GroupElement element);
    void Visit(FormElement element);
}
