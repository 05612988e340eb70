/// <summary>
/// Passes IScalarInfo to a typed IDispatcher along with its matching context value.
/// </summary>
internal interface IRenderer4
{
    void Dispatch<TContext>(IScalarInfo info, IDispatcher<TContext> dispatcher, TContext context);
}
