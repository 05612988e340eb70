/// <summary>
/// Runs a visitor rule over a tvh value with a context of any type the caller picks as TContext.
/// </summary>
internal interface IContextRunner
{
    void Run<TContext>(tvh p0, IVisitorRule<TContext> p1, TContext p2);
}
