/// <summary>
/// Handles attribute tokens with their values and creates a handler for each attribute token.
/// </summary>
internal interface IAttributeHandler
{
	bool HandleAttribute(AttributeToken A_0, ValueResult<object> A_1);

	IAttributeHandler CreateHandler(AttributeToken A_0, object A_1);
}
