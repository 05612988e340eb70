/// <summary>
/// Stores an integer numerator and denominator, starting at 1 over 0.
/// </summary>
internal sealed class Ratio
{
    private int numerator;
    private int denominator;

    public Ratio()
    {
        SetDenominator(0);
        SetNumerator(1);
    }

    internal int GetNumerator()
    {
        return this.numerator;
    }

    internal void SetNumerator(int value)
    {
        this.numerator = value;
    }

    internal int GetDenominator()
    {
        return this.denominator;
    }

    internal void SetDenominator(int value)
    {
        this.denominator = value;
    }

    public int ComputeScaledValue()
    {
        // When the denominator is above 1, returns 510 × numerator ÷ denominator with integer
        // division, and otherwise 0, so a zero denominator is never divided by. For example, 1
        // over 2 gives 255.
        if (GetDenominator() > 1)
        {
            int scaled = 510 * GetNumerator();
            return scaled / GetDenominator();
        }
        return 0;
    }
}
