/// <summary>
/// Holds horizontal and vertical zones as flat arrays of bound pairs, plus an offset and a scale.
/// The constructor copies the arrays, but the getters return the stored arrays themselves.
/// IsNearZone tests a value against every pair, and Normalize returns its input unchanged.
/// </summary>
internal sealed class ZoneSet : FunctionBase, FontTableEntry
{
    private double[] horizontalZones;
    private double[] verticalZones;
    private double offset;
    private double scale;
    public ZoneSet(double[] horizontal, double[] vertical, double zoneOffset, double zoneScale)
    {
        if (horizontal != null)
        {
            horizontalZones = (double[])horizontal.Clone();
        }
        if (vertical != null)
        {
            verticalZones = (double[])vertical.Clone();
        }
        offset = zoneOffset;
        scale = zoneScale;
    }
    public double[] GetHorizontalZones() { return horizontalZones; }
    public double[] GetVerticalZones() { return verticalZones; }
    public double GetOffset() { return offset; }
    public double GetScale() { return scale; }
    /// <summary>
    /// Both arrays must be non-null and of even length. Each pair accepts its bounds in either
    /// order, widened by the default epsilon: with pair (10,20) or (20,10) and epsilon 0.01, the
    /// value 20.005 counts as near.
    /// </summary>
    public bool IsNearZone(double value)
    {
        for (int index = 0; index < horizontalZones.Length; index += 2)
        {
            int next = index + 1;
            if (value >= horizontalZones[index] - Precision.GetDefault().GetEpsilon() && value <= horizontalZones[next] + Precision.GetDefault().GetEpsilon() || value <= horizontalZones[index] + Precision.GetDefault().GetEpsilon() && value >= horizontalZones[next] - Precision.GetDefault().GetEpsilon())
            {
                return true;
            }
        }
        for (int index = 0; index < verticalZones.Length; index += 2)
        {
            int next = index + 1;
            if (value >= verticalZones[index] - Precision.GetDefault().GetEpsilon() && value <= verticalZones[next] + Precision.GetDefault().GetEpsilon() || value <= verticalZones[index] + Precision.GetDefault().GetEpsilon() && value >= verticalZones[next] - Precision.GetDefault().GetEpsilon())
            {
                return true;
            }
        }
        return false;
    }
    public double Normalize(double value) { return value; }
}
