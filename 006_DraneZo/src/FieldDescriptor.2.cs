/// <summary>
/// Fixed record of a short code, a kind, a level, a label and a hidden flag, set once by the
/// constructor (level comes before label there) and only read through getters.
/// </summary>
internal sealed class FieldDescriptor
{
	private short code;

	private TransformMatrix2 kind;

	private string label;

	private short level;

	private bool hidden;

	public FieldDescriptor(short code, TransformMatrix2 kind, short level, string label, bool hidden)
	{
		this.code = code;
		this.kind = kind;
		this.level = level;
		this.label = label;
		this.hidden = hidden;
	}

	public short GetCode()
	{
		return code;
	}

	public TransformMatrix2 GetKind()
	{
		return kind;
	}

	public short GetLevel()
	{
		return level;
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
