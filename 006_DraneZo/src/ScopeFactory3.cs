using System;

/// <summary>
/// Creates scopes for render contexts.
/// </summary>
internal static class ScopeFactory3
{
    /// <summary>
    /// Creates a scope for the specified context.
    /// </summary>
    /// <param name="job">The context.</param>
    /// <param name="argument">The argument.</param>
    /// <returns>Scope token.</returns>
    public static IDisposable CreateScope(IRenderContext job, Func<bool> argument)
    {
        // The delegate is looked up in TypeRegistry on every call, keyed by the short type
        // argument. The scope it returns is passed straight back.
        Func<IRenderContext, Func<bool>, IDisposable> processInvocationActions =
            TypeRegistry<Func<IRenderContext, Func<bool>, IDisposable>>.Get<short>();
        return processInvocationActions(job, argument);
    }
}
