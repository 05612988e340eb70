/// <summary>
/// Contract that reads a token stream and returns an entity reference.
/// </summary>
internal interface IEntityResolver
{
	EntityReference ResolveEntity(TokenStream tokens);
}
