/*
 * Abstract edit base that carries a mutable offset and a marked flag fixed at construction. The
 * length, start and end accessors throw unless a subclass overrides them, and IsComplete reports
 * false here.
 */
using System;
using System.Linq;

internal abstract class ElementBase2 : Edit
{
	private int offset;

	private bool marked;

	protected ElementBase2(int offset, AnnotationEntry entry, bool marked) : base(entry)
	{
		this.offset = offset;
		this.marked = marked;
	}

	public bool IsMarked()
	{
		return this.marked;
	}

	public int GetOffset()
	{
		return this.offset;
	}

	public void SetOffset(int value)
	{
		this.offset = value;
	}

	public virtual int GetLength()
	{
		throw new Exception(StringTable5.Lookup(-843827640));
	}

	public virtual int GetStart()
	{
		throw new Exception(StringTable5.Lookup(-843827607));
	}

	public virtual int GetEnd()
	{
		throw new Exception(StringTable5.Lookup(-843827607));
	}

	public override bool IsComplete()
	{
		return false;
	}

	public static int DefaultLimit = 1000;
}
