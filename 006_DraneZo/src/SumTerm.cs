/// <summary>
/// Holds an operand and a count; Append2 attaches the item and then grows this element's height by
/// that item's height.
/// </summary>
internal sealed class SumTerm : ElementNode8
{
	private ItemLayout operand;

	private int count;

	public void SetOperand(ItemLayout value)
	{
		operand = value;
	}

	public ItemLayout GetOperand()
	{
		ItemLayout result = operand;
		return result;
	}

	public void SetCount(int value)
	{
		count = value;
	}

	public int GetCount()
	{
		int result = count;
		return result;
	}

	public override void Append2(ItemLayout item)
	{
		OnAttached(item);
		SetHeight(GetHeight() + item.GetHeight());
	}
}
