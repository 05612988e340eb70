/// <summary>
/// Answers whether a pair of ints counts as in range.
/// </summary>
internal interface IRangeChecker
{
	bool IsInRange(int p0, int p1);
}
