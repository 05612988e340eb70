/// <summary>
/// Reports a box as separate minimum and maximum X and Y values, each a double.
/// </summary>
internal interface IBoundsProvider
{
    global::System.Double GetMinX();
    global::System.Double GetMinY();
    global::System.Double GetMaxX();
    global::System.Double GetMaxY();
}
