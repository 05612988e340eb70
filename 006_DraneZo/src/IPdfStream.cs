/// <summary>
/// Disposable node that builds scopes and reports its BreakMode before and after itself.
/// </summary>
internal interface IPdfStream : IScopeBuilder, INode, System.IDisposable
{
	BreakMode GetBreakBefore();
	BreakMode GetBreakAfter();
}
