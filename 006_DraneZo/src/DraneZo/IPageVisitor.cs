/*
 * Visitor contract with one method that receives a Page and returns nothing.
 */
#nullable disable
namespace DraneZo;

internal interface IPageVisitor
{
  void ProcessPage(Page arg0);
}
