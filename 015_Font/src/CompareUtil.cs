/// <summary>
/// The class of basic functions to work with double data type.
/// </summary>
internal sealed class CompareUtil
{
    /// <summary>
    /// The method checks if two double values are equal within some space.
    /// </summary>
    /// <param name="v">first value</param>
    /// <param name="v2">second value</param>
    /// <param name="threshold">the space within that values are considered equal.</param>
    /// <returns>result of value equality</returns>
    public static bool IsWithinTolerance(double v, double v2, double threshold)
    {
        if ((v == v2) || ((v < v2) && (v > (v2 - threshold))) || ((v > v2) && (v < (v2 + threshold))))
        {
            return true;
        }
        return false;
    }
}
