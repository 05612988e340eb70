/// <summary>
/// Holds two doubles set at construction and read back through GetFirst and GetSecond; this class
/// defines no setters.
/// </summary>
internal sealed class DoublePair : CoordinateBase
{
    // Fields
    private double first;
    private double second;

    // Constructors
    public DoublePair(double a, double b)
    {
        this.first = a;
        this.second = b;
    }

    // Properties
    public double GetFirst()
    {
        return this.first;
    }

    public double GetSecond()
    {
        return this.second;
    }
}
