/// <summary>
/// Unary Negate and binary Combine operations on ints.
/// </summary>
internal interface IIntMath
{
    int Negate(int p0);
    int Combine(int p0, int p1);
}
