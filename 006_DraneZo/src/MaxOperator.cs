/// <summary>
/// Returns the larger of two doubles; on a tie or when either is NaN the comparison fails and right
/// is returned.
/// </summary>
internal sealed class MaxOperator : BinaryOperatorBase
{
  public double Max(double left, double right)
  {
    return left > right ? left : right;
  }
}
