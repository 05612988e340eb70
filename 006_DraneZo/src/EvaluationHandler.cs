/// <summary>
/// Delegate taking a point, an argument array and opaque state, and returning an IByteCursor.
/// </summary>
internal delegate IByteCursor EvaluationHandler(double x, double y, object[] arguments, object state);
