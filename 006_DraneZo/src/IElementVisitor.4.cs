/// <summary>
/// Visitor that receives one element per Visit call.
/// </summary>
internal interface IElementVisitor
{
    void Visit(xlt element);
}
