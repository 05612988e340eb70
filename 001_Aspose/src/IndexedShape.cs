/*
 * Abstract base for index-ranged ArrayBase types that reports seeking, writing and reading as all
 * unsupported.
 */
using System;

internal abstract class IndexedShape : ArrayBase
{
	protected Int32 beginIndex;

	protected Int32 endIndex;

	public IndexedShape(ValueKind6 c, ValueKind4 e, Cursor2 g, FormulaValue2 i)
		: base(c, e, g, i)
	{
	}

	protected IndexedShape(Int32 c, Cursor2 e, FormulaValue2 g)
		: base(c, e, g)
	{
	}

	/// <summary>
	/// Calls buns.lpd() and leaves EndIndex (-1) below BeginIndex (0). It then sets bits 128 and
	/// 256 of vsb.
	/// </summary>
	public override void Reset()
	{
		buns.lpd();
		beginIndex = 0;
		endIndex = -1;
		vsb |= 384;
	}

	public override Int32 BeginIndex()
	{
		return beginIndex;
	}

	public override Int32 EndIndex()
	{
		return endIndex;
	}

	public override Boolean SupportsSeeking()
	{
		return false;
	}

	public override Boolean SupportsWriting()
	{
		return false;
	}

	public override Boolean SupportsReading()
	{
		return false;
	}
}
