using DraneZo;

internal interface IScopeChain
{
    /// <summary>
    /// With returns an IScopeChain rather than void, so each binding yields a chain to use next.
    /// </summary>
    bool TryGet(xck p0, aalp<object> p1);

    IScopeChain With(xck p0, object p1);
}
