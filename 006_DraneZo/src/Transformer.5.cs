/// <summary>
/// Generic delegate that turns an operand of a type into a value of that same type.
/// </summary>
internal delegate T0 Transformer<T0>(Operand<T0> p0);
