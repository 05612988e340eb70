/*
 * Visitor contract with seven Visit overloads, chosen by the static type of the argument.
 */
#nullable disable
namespace DraneZo;

internal interface IVisitor
{
  void Visit(evw arg0);

  void Visit(ybq arg0);

  void Visit(zdy arg0);

  void Visit(gsz arg0);

  void Visit(hnd arg0);

  void Visit(lal arg0);

  void Visit(umc arg0);
}
