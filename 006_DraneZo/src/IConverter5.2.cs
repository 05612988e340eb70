/// <summary>
/// Generic comparison contract that returns a comparer and a double score for two operands of the
/// same type.
/// </summary>
internal interface IConverter5<T0>
{
    IComparer2<T0> GetComparer();
    double Compare(Operand<T0> p0, Operand<T0> p1);
}
