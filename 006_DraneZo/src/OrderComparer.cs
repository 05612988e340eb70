/*
 * Compares two IntervalNode values by ascending Start. When Start is equal, the one with the
 * larger End comes first, so [0,5] sorts before [0,3]. An object argument equal to
 * StringOps.Missing is replaced by its paired double.
 */
#nullable disable

internal sealed class OrderComparer : ArgumentDispatcher
{
  public static OrderComparer Instance;

  public override double CallTwoDouble(double leftValue, object left, double rightValue, object right)
  {
    IntervalNode second = right == StringOps.Missing ? (IntervalNode) (object) rightValue : (IntervalNode) right;
    IntervalNode first = left == StringOps.Missing ? (IntervalNode) (object) leftValue : (IntervalNode) left;
    if (first.Start < second.Start)
      return -1.0;
    if (first.Start > second.Start)
      return 1.0;
    if (first.Start == second.Start)
    {
      if (first.End > second.End)
        return -1.0;
      if (first.End < second.End)
        return 1.0;
    }
    // Reached when both Start and End are equal.
    return 0.0;
  }
}
