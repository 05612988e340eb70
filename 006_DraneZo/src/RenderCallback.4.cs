/// <summary>
/// Callback that takes coordinates, arguments and state, and returns a byte value.
/// </summary>
internal delegate IByteValue RenderCallback(double x, double y, object[] args, object state);
