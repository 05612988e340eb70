/// <summary>
/// Tests whether an integer start and end fall within range.
/// </summary>
internal interface IRangeCheck
{
  bool IsInRange(int start, int end);
}
