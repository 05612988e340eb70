/// <summary>
/// Implements IOperatorSource by returning a new, empty ConfigEntry4 array for any requested kind.
/// </summary>
internal sealed class EmptyPatternProvider : IOperatorSource
{
	private IDocumentNode3 document;

	public EmptyPatternProvider(IDocumentNode3 document)
	{
		this.document = document;
	}

	public ConfigEntry4[] GetOperators(ResourceKind2 kind)
	{
		return new ConfigEntry4[0];
	}
}
