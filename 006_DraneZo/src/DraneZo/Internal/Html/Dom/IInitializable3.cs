/*
 * One Initialize method taking an IDocumentSource and returning nothing.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IInitializable3
	{
		void Initialize(IDocumentSource source);
	}
}
