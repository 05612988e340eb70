/// <summary>
/// Rewrites the token at the reader's current position. It clears bit 0x08 of that byte, steps
/// forward and tests the top two bits (0xC0) of the next value. If either bit is set, it steps back
/// one, builds a range from index and format, moves back by a count read from the stream and writes
/// the range there. Otherwise it skips forward by that count. The Execute variants do the rewrite
/// without the test. Every method returns false.
/// </summary>
internal sealed class ConditionalJumpToken : FormulaTokenVisitor
{
	private readonly int index;

	private readonly int format;

	public ConditionalJumpToken(FormulaTokenReader row, int index, int format)
		: base(row)
	{
		this.index = index;
		this.format = format;
	}

	public override bool Evaluate()
	{
		FormulaTokenReader reader = this.tokenReader;
		int pos = reader.GetTokenPos();
		reader.GetBuffer()[pos] = (byte)(reader.GetBuffer()[pos] & 0xF7u);
		reader.AdvanceToken();
		if ((reader.ReadByte() & 0xC0u) != 0)
		{
			reader.AdvanceTokenBy(-1);
			CellRange range = reader.CreateRange(index, format);
			reader.AdvanceTokenBy(-reader.ReadRowCount());
			reader.WriteRange(range);
		}
		else
		{
			reader.AdvanceTokenBy(reader.ReadRowCount());
		}
		return false;
	}

	public override bool EvaluateAlternate()
	{
		FormulaTokenReader reader = this.tokenReader;
		int pos = reader.GetTokenPos();
		reader.GetBuffer()[pos] = (byte)(reader.GetBuffer()[pos] & 0xF7u);
		reader.AdvanceToken();
		// PeekByte is tested first, so ReadOperandType runs only when the peeked byte has neither
		// top bit set.
		if ((reader.PeekByte() & 0xC0u) != 0 || (reader.ReadOperandType() & 0xC0u) != 0)
		{
			reader.AdvanceTokenBy(-1);
			CellRange range = reader.SetRange(index, format);
			reader.AdvanceTokenBy(-reader.ReadSheetIndex());
			reader.SetRangeValue(range);
		}
		else
		{
			reader.AdvanceTokenBy(reader.ReadSheetIndex());
		}
		return false;
	}

	public override bool Execute()
	{
		FormulaTokenReader reader = this.tokenReader;
		// Unlike Evaluate, the flag bit is left untouched and the range is always written.
		reader.AdvanceToken();
		CellRange range = reader.CreateRange(index, format);
		reader.AdvanceTokenBy(-reader.ReadRowCount());
		reader.WriteRange(range);
		return false;
	}

	public override bool ExecuteAlternate()
	{
		FormulaTokenReader reader = this.tokenReader;
		reader.AdvanceToken();
		CellRange range = reader.SetRange(index, format);
		reader.AdvanceTokenBy(-reader.ReadSheetIndex());
		reader.SetRangeValue(range);
		return false;
	}
}
