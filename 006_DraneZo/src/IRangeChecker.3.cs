/// <summary>
/// Tests whether a pair of int values, start and end, is in range.
/// </summary>
internal interface IRangeChecker
{
	bool IsInRange(int start, int end);
}
