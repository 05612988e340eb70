/// <summary>
/// Two integer operations: negating one value and combining two values into one.
/// </summary>
internal interface IIntMath {
    int Negate(int value);
    int Combine(int left, int right);
}
