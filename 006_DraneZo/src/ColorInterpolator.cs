/// <summary>
/// Callback that computes an IByteValue for a position within a range, given the values array and a
/// state object.
/// </summary>
internal delegate IByteValue ColorInterpolator(double position, double range, object[] values, object state);
