/// <summary>
/// Function that takes an array of values and returns one value.
/// </summary>
delegate Value ValueFunction(Value[] arguments);
