/// <summary>
/// Integer operations: Apply maps one int to another, and Combine merges two ints into one.
/// </summary>
internal interface IIntMath
{
    int   Apply(int value);
    int   Combine(int left, int right);
}
