/// <summary>
/// Declares read access to a text range's font, text, paragraph, color, nullable indent, font name,
/// language, hyperlink, alt text, border and tag.
/// </summary>
internal interface ITextRange : IFieldCollection, XmlNode2
{
	AttributeName GetFont();

	string GetText();

	IPdfDictionary GetParagraph();

	INamedText GetColor();

	int? GetIndent();

	string GetFontName();

	string GetLanguage();

	string GetHyperlink();

	string GetAltText();

	IXmlNodeInfo GetBorder();

	string GetTag();
}
