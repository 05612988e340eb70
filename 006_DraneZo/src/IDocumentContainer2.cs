/// <summary>
/// Returns metadata as a JsValueKind and structure as a Value2.
/// </summary>
internal interface IDocumentContainer2
{
	JsValueKind GetMetadata();

	Value2 GetStructure();
}
