/// <summary>
/// Delegate type that maps an array of Operand values to one Operand result.
/// </summary>
internal delegate Operand ArrayTransform(Operand[] operands);
