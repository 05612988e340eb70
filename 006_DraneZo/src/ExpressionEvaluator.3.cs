/// <summary>
/// Takes x and y coordinates, an argument array and a state object, and returns an IByteCursor.
/// </summary>
internal delegate IByteCursor ExpressionEvaluator(double x, double y, object[] arguments, object state);
