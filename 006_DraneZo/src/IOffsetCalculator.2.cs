/// <summary>
/// Computes an integer offset from a position under the given BindOptions.
/// </summary>
internal interface IOffsetCalculator {
  int ComputeOffset(int position, BindOptions options);
}
