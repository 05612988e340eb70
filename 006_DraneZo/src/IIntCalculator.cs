/// <summary>
/// Declares Adjust, which maps one int to another, and Combine, which folds two ints into one.
/// </summary>
internal interface IIntCalculator
{
    int Adjust(int value);
    int Combine(int first, int second);
}
