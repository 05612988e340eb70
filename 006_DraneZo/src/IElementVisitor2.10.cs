/// <summary>
/// Receives one element node for each Visit call.
/// </summary>
internal interface IElementVisitor2
{
	void Visit(ElementNode element);
}
