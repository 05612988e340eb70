/// <summary>
/// Document node with start and end tags and a numeric level.
/// </summary>
internal interface ITagNode : IParagraphState, IPdfObject, IDocumentNode
{
	IDocumentNode5 GetStartTag();

	IDocumentNode5 GetEndTag();

	INumericValue2 GetLevel();
}
