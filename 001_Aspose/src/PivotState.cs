/// <summary>
/// Mutable holder for a record flag, an index, a name and three integers.
/// </summary>
internal sealed class PivotState
{
	internal RecordFlag flag;

	internal int index;

	internal string name;

	internal int first;

	internal int second;

	internal int third;

	public PivotState()
	{
	}
}
