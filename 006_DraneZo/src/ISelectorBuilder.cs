/// <summary>
/// Fluent builder in which AddSelector and both Offset overloads return the builder for chaining.
/// </summary>
interface ISelectorBuilder : IMatrixBase2
{
    ISelectorBuilder AddSelector(string p0);
    ISelectorBuilder Offset(string p0, int p1, int p2, int p3, int p4);
    ISelectorBuilder Offset(string p0, float p1, float p2, float p3, float p4);
}
