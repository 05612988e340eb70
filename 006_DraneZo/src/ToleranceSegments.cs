/*
 * Holds copies of two coordinate arrays plus lower and upper values. IsWithinBounds reads each
 * array as consecutive pairs of endpoints (0–1, 2–3, …). It returns true when the value lies
 * between a pair's ends, in either order, widened on both sides by GlobalDefaults' GetExponent
 * result. The x pairs are checked before the y pairs. ConstrainOffset returns its argument
 * unchanged.
 */
#nullable disable

internal sealed class ToleranceSegments : INumericRange, Annotation3
{
  private double[] xValues;
  private double[] yValues;
  private double minValue;
  private double maxValue;

  /// <summary>
  /// Cloning keeps later changes to the caller's arrays from affecting this object; a null argument
  /// leaves its field null.
  /// </summary>
  public ToleranceSegments(double[] tmpCols, double[] tmpRows, double lower, double upper)
  {
    if (tmpCols != null)
      this.xValues = (double[]) tmpCols.Clone();
    if (tmpRows != null)
      this.yValues = (double[]) tmpRows.Clone();
    this.minValue = lower;
    this.maxValue = upper;
  }

  public double[] GetXValues() => this.xValues;

  public double[] GetYValues() => this.yValues;

  public double GetMinValue() => this.minValue;

  public double GetMaxValue() => this.maxValue;

  public bool IsWithinBounds(double value)
  {
    // Both arrays need non-null, even-length contents: an odd length makes end read one past the
    // last element, and a null yValues is reached unless an x pair matched first.
    for (int index = 0; index < this.xValues.Length; ++index)
    {
      int start = index;
      // The extra ++index plus the loop's own increment advance two at a time, one step per pair.
      int end = ++index;
      // Example: pair (1, 5) with tolerance 0.1 accepts 5.05, which lies inside [0.9, 5.1]; for
      // the reversed pair (5, 1) the second clause gives the same result.
      if (value >= this.xValues[start] - GlobalDefaults.GetInstance().GetExponent() && value <= this.xValues[end] + GlobalDefaults.GetInstance().GetExponent()
        || value <= this.xValues[start] + GlobalDefaults.GetInstance().GetExponent() && value >= this.xValues[end] - GlobalDefaults.GetInstance().GetExponent())
        return true;
    }
    for (int index = 0; index < this.yValues.Length; ++index)
    {
      int start = index;
      int end = ++index;
      if (value >= this.yValues[start] - GlobalDefaults.GetInstance().GetExponent() && value <= this.yValues[end] + GlobalDefaults.GetInstance().GetExponent()
        || value <= this.yValues[start] + GlobalDefaults.GetInstance().GetExponent() && value >= this.yValues[end] - GlobalDefaults.GetInstance().GetExponent())
        return true;
    }
    return false;
  }

  public double ConstrainOffset(double subRange) => subRange;
}
