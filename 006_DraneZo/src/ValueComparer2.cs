/// <summary>
/// Compares two WordBox values by dmor and returns -1, 0 or 1 as a double. A side whose object
/// equals StringOps.ahgf is taken from its number argument instead.
/// </summary>
internal sealed class ValueComparer2 : ArgumentDispatcher
{
    public static ValueComparer2 Instance;

    public override double CallTwoDouble(double firstNumber, object first, double secondNumber, object second)
    {
        WordBox right = ((second == StringOps.ahgf) ? ((WordBox)(object)secondNumber) : ((WordBox)second));
        WordBox left = ((first == StringOps.ahgf) ? ((WordBox)(object)firstNumber) : ((WordBox)first));
        if (left.dmor < right.dmor)
        {
            return -1.0;
        }
        if (left.dmor > right.dmor)
        {
            return 1.0;
        }
        return 0.0;
    }
}
