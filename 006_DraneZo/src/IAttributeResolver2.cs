/// <summary>
/// Resolves an attribute value by id, using a context and an object table.
/// </summary>
internal interface IAttributeResolver2
{
    AttributeValue Resolve(int id, AttributeValue value, AttributeContext context, ObjectTable table);
}
