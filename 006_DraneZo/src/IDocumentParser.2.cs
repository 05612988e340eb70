/*
 * Parses a string against a style map into a text source and page element, with a third out
 * string. One variant also takes a validity provider.
 */
using DraneZo;

internal interface IDocumentParser
{
	bool TryParse(string p0, IStyleMap p1, vch p2, bool p3, bool p4, out ITextSource p5, out IPageElement p6, out string p7);

	bool TryParseWithValidation(string p0, IStyleMap p1, vch p2, bool p3, bool p4, IValidityProvider p5, out ITextSource p6, out IPageElement p7, out string p8);
}
