/// <summary>
/// Callback taking x and y coordinates, an argument array and caller state, and returning an
/// IByteCursor.
/// </summary>
internal delegate IByteCursor FunctionCallback(double x, double y, object[] arguments, object state);
