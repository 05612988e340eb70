/*
 * An abstract formula element that tracks a location and reports position changes through an
 * updater. MoveTo hands the updater the target together with the old coordinates, then copies the
 * target's adrq and adrr into location. The static Intersects overloads feed a first value into a
 * search object, followed by an array slice from its last element back to its first. They stop at
 * the first hit that atac reports.
 */
using System.Runtime.CompilerServices;

internal abstract partial class Cursor : FormulaCopy
{
	public Cursor(EvalContext3 location, FormulaValue2 updater)
	{
		this.location = location;
		this.updater = updater;
	}

	public abstract bool Enabled { get; set; }

	/// <summary>
	/// Nothing happens when target is the same object or has equal adrq and adrr. The nqj call must
	/// come before the two assignments because it receives the old adrq and adrr. location is
	/// readonly only as a reference, so its fields are changed in place.
	/// </summary>
	public virtual void MoveTo(EvalContext3 target)
	{
		if (!object.ReferenceEquals(target, this.location) && (target.adrq != this.location.adrq || target.adrr != this.location.adrr))
		{
			this.updater.nqj(target, this.location.adrq, (int)this.location.adrr, false);
			this.location.adrq = target.adrq;
			this.location.adrr = target.adrr;
		}
	}

	public abstract FormulaCopy WithLocation(EvalContext3 target);

	/// <summary>
	/// Every cursor reports the kind Function.
	/// </summary>
	public ValueKind4 Kind
	{
		get
		{
			return ValueKind4.Function;
		}
	}

	internal static bool Intersects(EvalContext3 context, NameRecord2 name, FormulaValue2 first, FormulaValue2 second)
	{
		// The second value is searched only if the first gives no hit.
		Cursor.SingleSearch search = new Cursor.SingleSearch(context, name);
		search.Accept(first);
		if (!search.atac())
		{
			search.Accept(second);
		}
		return search.atac();
	}

	internal static bool Intersects(EvalContext3 context, NameRecord2 name, FormulaValue2 first, FormulaValue2[] values, int start, int count)
	{
		Cursor.SingleSearch search = new Cursor.SingleSearch(context, name);
		search.Accept(first);
		if (search.atac())
		{
			return true;
		}
		// The slice is walked backwards from start + count - 1 down to start, so with a count of 0
		// only first is searched.
		for (int j = start + count - 1; j >= start; j--)
		{
			search.Accept(values[j]);
			if (search.atac())
			{
				return true;
			}
		}
		return false;
	}

	internal static bool Intersects(EvalContext3 context, NameRecord2 firstName, NameRecord2 secondName, FormulaValue2 first, FormulaValue2 second)
	{
		Cursor.PairSearch search = new Cursor.PairSearch(context, firstName, secondName);
		search.Accept(first);
		if (!search.atac())
		{
			search.Accept(second);
		}
		return search.atac();
	}

	internal static bool Intersects(EvalContext3 context, NameRecord2 firstName, NameRecord2 secondName, FormulaValue2 first, FormulaValue2[] values, int start, int count)
	{
		Cursor.PairSearch search = new Cursor.PairSearch(context, firstName, secondName);
		search.Accept(first);
		if (search.atac())
		{
			return true;
		}
		for (int j = start + count - 1; j >= start; j--)
		{
			search.Accept(values[j]);
			if (search.atac())
			{
				return true;
			}
		}
		return false;
	}

	internal static bool Intersects(EvalContext3 context, FormulaValue2[] range, int rangeStart, int rangeCount, FormulaValue2 first, FormulaValue2[] values, int start, int count)
	{
		// RangeSearch holds its own slice of range, separate from the values slice being searched.
		Cursor.RangeSearch search = new Cursor.RangeSearch(context, range, rangeStart, rangeCount);
		search.Accept(first);
		if (search.atac())
		{
			return true;
		}
		for (int j = start + count - 1; j >= start; j--)
		{
			search.Accept(values[j]);
			if (search.atac())
			{
				return true;
			}
		}
		return false;
	}

	internal readonly EvalContext3 location;

	internal readonly FormulaValue2 updater;

	private abstract partial class SearchBase : AbstractTokenHandler
	{
		internal SearchBase(EvalContext3 context)
		{
			this.context = context;
		}

		protected abstract bool Matches(NameRecord2 name);

		private readonly EvalContext3 context;

		private FormulaValue2 current;

		private bool found;
	}

	private sealed partial class SingleSearch : Cursor.SearchBase
	{
		internal SingleSearch(EvalContext3 context, NameRecord2 name) : base(context)
		{
			this.name = name;
		}

		private readonly NameRecord2 name;
	}

	private sealed partial class PairSearch : Cursor.SearchBase
	{
		internal PairSearch(EvalContext3 context, NameRecord2 firstName, NameRecord2 secondName) : base(context)
		{
			this.firstName = firstName;
			this.secondName = secondName;
		}

		private readonly NameRecord2 firstName;

		private readonly NameRecord2 secondName;
	}

	private sealed partial class RangeSearch : Cursor.SearchBase
	{
		internal RangeSearch(EvalContext3 context, FormulaValue2[] values, int start, int count) : base(context)
		{
			this.values = values;
			this.start = start;
			// end is exclusive, one past the last position of the slice.
			this.end = start + count;
		}

		private readonly FormulaValue2[] values;

		private readonly int start;

		private readonly int end;
	}
}
