/// <summary>
/// Base for binary records. It stores a code and a byte length, where length stays 1 if the
/// parameterless constructor is used, and supplies do-nothing defaults for flags, text,
/// serialization, layout output and state resolution. Subclasses override only what they use:
/// SerializeBytes returns null by default, and Resolve returns a new Undefined TransformState.
/// </summary>
internal abstract class RecordBase
{
	private int code;

	private int length = 1;

	public RecordBase(int byteOffset, int byteLength)
	{
		code = byteOffset;
		length = byteLength;
	}

	public RecordBase(int byteLength)
		: this(0, byteLength)
	{
	}

	public RecordBase()
	{
	}

	public int GetCode()
	{
		return code;
	}

	public void SetCode(int value)
	{
		code = value;
	}

	public int GetLength()
	{
		return length;
	}

	public void SetLength(int value)
	{
		length = value;
	}

	public virtual bool IsEmpty()
	{
		return false;
	}

	public virtual bool IsRepeatable()
	{
		return false;
	}

	public virtual bool IsComposite()
	{
		return false;
	}

	[ConditionalWrite(true)]
	public virtual string FormatText(string[] whispers)
	{
		return string.Empty;
	}

	[ConditionalWrite(true)]
	public virtual byte[] SerializeBytes()
	{
		return null;
	}

	[ConditionalWrite(true)]
	public virtual void WriteTo(LayoutMetrics2 metrics)
	{
	}

	[ConditionalWrite(true)]
	public virtual void WriteToIndex(int superFigureId, LayoutMetrics2 metrics)
	{
	}

	public virtual TransformState Resolve(TransformState[] args)
	{
		TransformState state = new TransformState(NumberKind.Undefined);
		return state;
	}

	public virtual void ApplyTo(ItemCollection3 items, StateStack states)
	{
	}
}
