/// <summary>
/// Multiplies two BoundValue operands, or transforms using three of them.
/// </summary>
internal interface IMatrixOps {
BoundValue Multiply(BoundValue p0, BoundValue p1);
void Transform(BoundValue p0, BoundValue p1, BoundValue p2);
}
