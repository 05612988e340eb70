/// <summary>
/// Callback receiving coordinates, arguments and state, returning a byte cursor.
/// </summary>
internal delegate IByteCursor ScriptCallback(double x, double y, object[] arguments, object state);
