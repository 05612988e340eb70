/// <summary>
/// Reduces a target ArrayDimension and an array of operands to one ArrayDimension.
/// </summary>
internal interface IOperatorReducer
{
    ArrayDimension Reduce(ArrayDimension target, ArrayDimension[] operands);
}
