/// <summary>
/// Contract that exposes font, encoding and page tree objects, and tries to parse a content token,
/// returning a text measurer through an out parameter.
/// </summary>
internal interface IOperatorParser
{
	FontResource GetFontResource();

	EncodingInfo2 GetEncodingInfo();

	EncodingInfo GetPageTree();

	bool TryParseToken(ContentToken token, IShapeFactory factory, char symbol, IResourceSource resources, out ITextMeasurer measurer);
}
