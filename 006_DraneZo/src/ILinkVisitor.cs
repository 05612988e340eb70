/// <summary>
/// Visitor that receives an Element6 together with its CssStyleDeclaration.
/// </summary>
internal interface ILinkVisitor {
void Visit(Element6 p0, CssStyleDeclaration p1);
}
