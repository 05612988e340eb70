/// <summary>
/// Event node marking a document end between two grid positions. It records whether the end was
/// implicit, reports priority -1 and kind DocumentEnd, and passes itself to a visitor.
/// </summary>
internal sealed class DocumentEndEvent : TwoOperandNode
{
	private bool isImplicit;

	public DocumentEndEvent(bool isImplicit, LayerGrid start, LayerGrid end)
		: base(start, end)
	{
		SetIsImplicit(isImplicit);
	}

	public override int GetPriority()
	{
		return -1;
	}

	internal override EventKind Build()
	{
		return EventKind.DocumentEnd;
	}

	internal bool GetIsImplicit()
	{
		return isImplicit;
	}

	private void SetIsImplicit(bool value)
	{
		isImplicit = value;
	}

	public override string ToString()
	{
		return StringDecoder2.GetString(1579474899) + GetIsImplicit().ToString() + StringDecoder2.GetString(1580709332);
	}

	public override void Accept(IAcceptor visitor)
	{
		visitor.Visit(this);
	}
}
