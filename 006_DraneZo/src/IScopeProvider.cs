/// <summary>
/// Disposable expression evaluator that opens a Url into a LazyResolver2.
/// </summary>
internal interface IScopeProvider : System.IDisposable, IExpressionEvaluator3
{
LazyResolver2 Open(Url url);
}
