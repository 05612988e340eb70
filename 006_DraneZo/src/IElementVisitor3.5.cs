/// <summary>
/// Six Visit overloads, one for each element type, and each overload also takes an IVisitor4.
/// </summary>
internal interface IElementVisitor3
{
  void Visit(oyk element, IVisitor4 visitor);

  void Visit(xbu element, IVisitor4 visitor);

  void Visit(guy element, IVisitor4 visitor);

  void Visit(ncx element, IVisitor4 visitor);

  void Visit(iqz element, IVisitor4 visitor);

  void Visit(hpl element, IVisitor4 visitor);
}
