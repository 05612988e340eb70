/// <summary>
/// Default visitor that accepts every worksheet and entry, writes each buffer into the inner reader
/// and visits its tokens, and exposes no data. Subclasses override what they need.
/// </summary>
internal abstract class ReaderHandler : FormulaTokenVisitor, FormulaVisitor
{
	internal ReaderHandler(FormulaTokenReader tmp0) : base(tmp0)
	{
	}

	public virtual bool AcceptsWorksheet(global::Aspose.Cells.Worksheet sheet)
	{
		return true;
	}

	public virtual bool AcceptsEntry(ActionKind entry)
	{
		return true;
	}

	public virtual bool ReadBuffer(byte[] bytes, int startIndex, int size)
	{
		inner.WriteBytes(bytes, startIndex, size);
		inner.VisitTokens(this);
		return false;
	}

	public virtual byte[] Data
	{
		get { return null; }
	}

	public virtual bool HasData
	{
		get { return false; }
	}

	public virtual bool IsReadOnly
	{
		get { return false; }
	}

	public virtual EvalContext2 Source
	{
		get { return null; }
	}
}
