/// <summary>
/// Extends joa and ctx with a generic Resolve that returns object, not T.
/// </summary>
internal interface IScopeResolver : joa, ctx
{
	object Resolve<T>();
}
