/// <summary>
/// Attempts to turn a value into an IScriptObject for a host, reporting success.
/// </summary>
internal interface IResolver4
{
    bool TryResolve(Host host, object value, out IScriptObject result);
}
