/// <summary>
/// Disposable session whose Open takes a DrawFlag and an xgy and returns an evaluator.
/// </summary>
interface IDrawSession : System.IDisposable
{
    IExpressionEvaluator2 Open(DrawFlag p0, xgy p1);
}
