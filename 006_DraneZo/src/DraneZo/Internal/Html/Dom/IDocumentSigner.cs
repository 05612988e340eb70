/*
 * Exposes a signature string and an Apply method that takes a Document and dje options.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IDocumentSigner
	{
		string GetSignature();
		void Apply(DraneZo.Document document, dje options);
	}
}
