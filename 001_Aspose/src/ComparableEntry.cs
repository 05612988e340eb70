/*
 * Base for entries that sort by a primary key, then a secondary key, and only when both match, by
 * a subclass-defined detail comparison. Subclasses also supply their length and how they append
 * themselves to an ArrayConverter.
 */
using System;
using System.Diagnostics;

internal abstract class ComparableEntry : IAppendable, IComparable<ComparableEntry>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal readonly int PrimaryKey;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal readonly int SecondaryKey;

	protected internal abstract int CompareDetail(ComparableEntry other);

	public abstract void Append(ArrayConverter converter);

	public abstract int Length();

	protected internal ComparableEntry(int primaryKey, int secondaryKey)
	{
		PrimaryKey = primaryKey;
		SecondaryKey = secondaryKey;
	}

	public int CompareTo(ComparableEntry other)
	{
		// Any entry sorts after null.
		if (other == null)
		{
			return 1;
		}
		if (PrimaryKey != other.PrimaryKey)
		{
			// The key difference is returned directly; for keys 3 and 7 the result is -4.
			return PrimaryKey - other.PrimaryKey;
		}
		if (SecondaryKey != other.SecondaryKey)
		{
			return SecondaryKey - other.SecondaryKey;
		}
		return CompareDetail(other);
	}
}
