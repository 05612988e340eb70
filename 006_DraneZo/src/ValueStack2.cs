/// <summary>
/// A fixed-capacity object stack whose size is branch.GetStartIndex(). Push, Pop and Peek rely on
/// the array's own bounds checks, and top and mark can be set directly. IsAtEnd and Reset pass
/// through to the branch and leave the stack unchanged.
/// </summary>
internal sealed class ValueStack2
{
	private readonly FieldSequence branch;

	private readonly object[] items;

	private int top;

	private int mark;

	public ValueStack2(FieldSequence branch)
	{
		this.branch = branch;
		items = new object[branch.GetStartIndex()];
	}

	internal int GetMark()
	{
		return mark;
	}

	internal void SetMark(int value)
	{
		mark = value;
	}

	internal int GetTop()
	{
		return top;
	}

	internal bool IsAtEnd()
	{
		return branch.IsActive();
	}

	public void Push(object data)
	{
		items[top++] = data;
	}

	public object Pop()
	{
		return items[--top];
	}

	public object Peek()
	{
		return items[top - 1];
	}

	internal void SetTop(int value)
	{
		top = value;
	}

	public void Reset()
	{
		branch.Activate();
	}
}
