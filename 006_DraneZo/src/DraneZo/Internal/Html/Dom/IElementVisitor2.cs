/*
 * Visitor contract with one Visit method taking a vnw element.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IElementVisitor2
	{
		void Visit(vnw element);
	}
}
