/// <summary>
/// Tests whether an integer start and end span is contained.
/// </summary>
internal interface IRangeCheck
{
	bool Contains(int start, int end);
}
