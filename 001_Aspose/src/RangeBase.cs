/*
 * Base for ArrayView ranges that keep two edge values, a scope and an index array, plus cursor
 * fields Position, Limit and Last, with Last starting at -1. Flag bits in layoutFlags mark
 * reversed (0x80) and contiguous (0x100). The copy constructor takes over every field and shares
 * the same Indices array.
 */
#pragma warning disable CS1591 // Suppress XML comment warnings for internal classes
#pragma warning disable CS0108 // Suppress new keyword warnings
#pragma warning disable CS0114 // Suppress virtual method hiding warnings

internal abstract class RangeBase : ArrayView
{
	protected readonly FormulaValue2 PrimaryEdge;

	protected readonly FormulaValue2 SecondaryEdge;

	protected readonly ValueKind4 Scope;

	protected readonly int[] Indices;

	protected int Position;

	protected int Limit;

	protected int Last = -1;

	protected RangeBase(ValueKind6 curve, ValueKind4 coordinates, FormulaValue2 zs, FormulaValue2 yp, int[] precompBase, bool normalized)
		: base(curve, coordinates)
	{
		PrimaryEdge = zs;
		SecondaryEdge = yp;
		Scope = coordinates;
		Indices = precompBase;
	}

	protected RangeBase(RangeBase other)
		: base(other.layoutFlags)
	{
		PrimaryEdge = other.PrimaryEdge;
		SecondaryEdge = other.SecondaryEdge;
		Scope = other.Scope;
		Indices = other.Indices;
		Position = other.Position;
		Limit = other.Limit;
		Last = other.Last;
	}

	public override bool IsReversed()
	{
		return (layoutFlags & 0x80) != 0;
	}

	public override void IsReversed(bool value)
	{
		// Sets bit 128, the same 0x80 bit that the getter reads.
		SetFlag(128, value);
	}

	public override bool IsContiguous()
	{
		return (layoutFlags & 0x100) != 0;
	}

	public override FormulaValue2 ZeroElement()
	{
		return PrimaryEdge;
	}

	public override FormulaValue2 OneElement()
	{
		// Returns the same PrimaryEdge as ZeroElement.
		return PrimaryEdge;
	}

	public override FormulaValue2 CurrentElement()
	{
		return SecondaryEdge;
	}
}
#pragma warning restore CS1591
#pragma warning restore CS0108
#pragma warning restore CS0114
