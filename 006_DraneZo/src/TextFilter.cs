/// <summary>
/// Base text filter whose default pass returns the input string unchanged and ignores the context.
/// </summary>
internal abstract class TextFilter
{
	public virtual string __nc8fb41e595cffe61f801d7f9(string value, ScopeContext2 context)
	{
		return value;
	}
}
