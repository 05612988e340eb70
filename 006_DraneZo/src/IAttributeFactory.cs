/// <summary>
/// Turns a name/value pair into a request, then turns a request into an attribute node.
/// </summary>
internal interface IAttributeFactory
{
	ResourceRequest CreateAttribute(string name, string value);

	StyleSheetResult CreateAttributeNode(EvaluationContext2 context, ResourceRequest request);
}
