/// <summary>
/// Holds a field's index, TransformMatrix kind, order, label and hidden flag. Every value is set in
/// the constructor and only read afterwards. The four-argument constructor sets hidden to false.
/// </summary>
sealed internal class FieldSpec
{
	private short index;

	private TransformMatrix kind;

	private string label;

	private short order;

	private bool hidden;

	public FieldSpec(short index, TransformMatrix kind, short order, string label) : this(index, kind, order, label, false)
	{
	}

	public FieldSpec(short index, TransformMatrix kind, short order, string label, bool hidden)
	{
		this.index = index;
		this.kind = kind;
		this.order = order;
		this.label = label;
		this.hidden = hidden;
	}

	public short GetIndex()
	{
		return index;
	}

	public TransformMatrix GetKind()
	{
		return kind;
	}

	public short GetOrder()
	{
		return order;
	}

	public string GetLabel()
	{
		return label;
	}

	public bool IsHidden()
	{
		return hidden;
	}
}
