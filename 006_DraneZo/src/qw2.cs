/// <summary>
/// Function of x and y that also takes extra arguments and a state object, and returns a
/// FunctionValue.
/// </summary>
internal delegate FunctionValue ValueFunction(double x, double y, object[] args, object state);
