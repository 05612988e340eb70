/// <summary>
/// Callback taking coordinates, an argument array and state, and returning a byte source.
/// </summary>
internal delegate IByteSource ScriptCallback(double x, double y, object[] args, object state);
