/// <summary>
/// Delegate that builds an IFlagHolder from x and y doubles, an argument array and a state object.
/// </summary>
internal delegate IFlagHolder ShapeProvider(double x, double y, object[] arguments, object state);
