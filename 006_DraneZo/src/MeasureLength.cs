/// <summary>
/// Represents a length as an integer in thousandths of its base unit.
/// </summary>
internal sealed class MeasureLength : MeasureBase
{
    /// <summary>
    /// Converted once at construction; equality, hashing and ToString use only this integer.
    /// </summary>
    private int width;

    private MeasureLength(double width, string unit, float k)
    {
        this.width = CalcAbsoluteWidth(width, unit, k);
    }

    private static ObjectCache cache = new ObjectCache();

    public static MeasureLength Empty = new MeasureLength(0d, ResourceStrings.GetString(644958840), 1f);

    /// <summary>
    /// Returns a shared instance for the given length
    /// </summary>
    /// <param name="width">Length</param>
    /// <param name="unit">Length measure unit</param>
    /// <param name="k">Coefficient</param>
    /// <returns>Return length instance</returns>
    public static MeasureLength Create(double width, string unit, float k)
    {
        // Zero always maps to the shared Empty instance without touching the cache.
        if (width == 0d)
            return Empty;
        // Instances are shared through the cache. The cache relies on Equals and GetHashCode
        // comparing only the converted integer.
        return (MeasureLength)cache.GetOrAdd(new MeasureLength(width, unit, k));
    }

    /// <summary>
    /// Returns a shared instance for the given length
    /// </summary>
    /// <param name="width">Length</param>
    /// <param name="unit">Length measure unit</param>
    /// <returns>Return length instance</returns>
    public static MeasureLength Create(double width, string unit)
    {
        return Create(width, unit, 1f);
    }

    /// <summary>
    /// Returns a shared instance for the given length
    /// </summary>
    /// <param name="width">Length</param>
    /// <returns>Return length instance</returns>
    public static MeasureLength Create(double width)
    {
        return Create(width, ResourceStrings.GetString(644958840), 1f);
    }

    /// <summary>
    /// Helper method for get absolute width
    /// </summary>
    private static int CalcAbsoluteWidth(double width, string unit, float k)
    {
        // Each known unit has its own factor, and only the first unit is scaled by k. Example: 0.5
        // in the unit scaled by 72000 gives 36000. A value in the base unit is kept as is, and an
        // unknown unit gives 0.
        if (ResourceStrings.GetString(643888079).Equals(unit))
            width *= k * 1000f;
        else if (ResourceStrings.GetString(643888064).Equals(unit))
            width *= 72000d;
        else if (ResourceStrings.GetString(643888121).Equals(unit))
            width *= 28346.4567;
        else if (ResourceStrings.GetString(643888114).Equals(unit))
            width *= 2834.64567;
        else if (ResourceStrings.GetString(643867407).Equals(unit))
            width *= 1000d;
        else if (ResourceStrings.GetString(643888107).Equals(unit))
            width *= 12000d;
        else if (!ResourceStrings.GetString(644958840).Equals(unit))
            width = 0d;
        // The cast truncates toward zero, so 1.9999 becomes 1.
        return (int)width;
    }

    public override int GetValue()
    {
        return this.width;
    }

    public override int GetValue(FormatOptions options)
    {
        return this.width;
    }

    public override double GetDoubleValue()
    {
        return this.width;
    }

    public override double GetDoubleValue(FormatOptions options)
    {
        return this.width;
    }

    public override bool IsAbsolute()
    {
        return true;
    }

    /// <summary>
    /// Get string representation
    /// </summary>
    public override string ToString()
    {
        return this.width + ResourceStrings.GetString(644958840);
    }

    /// <summary>
    /// Determines whether the specified System.Object is equal to the current System.Object.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (this == obj)
            return true;

        // Lengths made from different units are equal when they convert to the same integer.
        MeasureLength other = obj as MeasureLength;
        if (other == null)
            return false;
        else
            return other.width == this.width;
    }

    /// <summary>
    /// Hash function
    /// </summary>
    public override int GetHashCode()
    {
        return this.width;
    }

    public override int GetHashCodeCore()
    {
        return base.GetHashCodeCore();
    }
}
