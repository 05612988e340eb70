/// <summary>
/// Reads two byte operands and a 16-bit offset from a data record, then formats the text the
/// resolver finds for the operands, with an offset-based suffix, into a template each subclass
/// supplies.
/// </summary>
abstract class FormattedRecord : RecordBase
{
	private ShapeTextResolver resolver;
	private int firstOperand;
	private int secondOperand;
	private int offset;
	protected abstract string GetFormatTemplate();

	public FormattedRecord(byte[] data, int position, ShapeTextResolver resolver) : base(6)
	{
		this.resolver = resolver;
		firstOperand = data[position + 3];
		secondOperand = data[position + 4];
		offset = BinaryConverter.ReadInt16(data, position + 1);
	}

	public override string FormatText(params string[] args)
	{
		string text = resolver.LookupText(firstOperand, secondOperand);
		string suffix = GetIndexSuffix();
		return string.Format(GetFormatTemplate(), text, suffix);
	}

	protected ShapeTextResolver GetOwner()
	{
		return resolver;
	}

	protected int GetFirstOperand()
	{
		return firstOperand;
	}

	protected int GetSecondOperand()
	{
		return secondOperand;
	}

	protected int GetOffset()
	{
		return offset;
	}

	/// <summary>
	/// Offset -1 gives a fixed suffix; a positive offset shows one higher (offset 2 formats 3); 0
	/// and other negatives give none.
	/// </summary>
	protected virtual string GetIndexSuffix()
	{
		string suffix = string.Empty;
		if (offset == -1)
		{
			suffix = StringTable.GetString2(-231385456);
		}
		else if (offset > 0)
		{
			suffix = string.Format(StringTable.GetString2(-231418874), offset + 1);
		}
		return suffix;
	}
}
