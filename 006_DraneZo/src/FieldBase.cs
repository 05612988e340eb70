/// <summary>
/// Table base that adds a priority fixed at construction and an abstract label.
/// </summary>
internal abstract class FieldBase : TableBase
{
	protected int priority;

	internal abstract string GetLabel();

	protected FieldBase(long size, int priority)
		: base(size)
	{
		this.priority = priority;
	}

	public int GetPriority()
	{
		return priority;
	}
}
