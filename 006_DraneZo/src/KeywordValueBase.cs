/// <summary>
/// Subclasses report Keyword as their default ValueKind unless they override DefaultKind.
/// </summary>
internal abstract class KeywordValueBase : ProductBase
{
	protected override ValueKind DefaultKind()
	{
		return ValueKind.Keyword;
	}
}
