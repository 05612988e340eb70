/*
 * Base for array views that share one element type and carry a parameter count and a generic
 * parameter count. Reversed, sparse and dense states are kept as bits 0x80, 0x100 and 0x200 of the
 * inherited layoutFlags.
 */
using System.Runtime.CompilerServices;

internal abstract class CursorBase : ArrayView
{
	protected readonly FormulaValue2 returnType;

	protected int parameterCount;

	protected int genericParameterCount;

	[SpecialName]
	public override bool IsReversed()
	{
		return (layoutFlags & 0x80) != 0;
	}

	[SpecialName]
	public override void IsReversed(bool value)
	{
		this.SetFlag(128, value);
	}

	[SpecialName]
	public override FormulaValue2 ZeroElement()
	{
		return returnType;
	}

	[SpecialName]
	public override FormulaValue2 OneElement()
	{
		// Zero and one elements are both the single element type, and ContainsElement matches only
		// that type through ArrayView.SameElement.
		return returnType;
	}

	public override bool ContainsElement(FormulaValue2 key)
	{
		return ArrayView.SameElement(key, returnType);
	}

	[SpecialName]
	public override bool IsSparse()
	{
		return (layoutFlags & 0x100) != 0;
	}

	[SpecialName]
	public override bool IsDense()
	{
		return (layoutFlags & 0x200) != 0;
	}

	public CursorBase(ValueKind6 layoutKind, ValueKind4 order, FormulaValue2 element, int count, int genericCount, bool sparse, bool dense)
		: base(layoutKind, order)
	{
		returnType = element;
		parameterCount = count;
		genericParameterCount = genericCount;
		if (sparse)
		{
			layoutFlags |= 256;
		}
		if (dense)
		{
			layoutFlags |= 512;
		}
	}

	/// <summary>
	/// Copies the element type and counts from other but takes layout bits only from flags, so
	/// reversed, sparse and dense come from that argument, not from other.
	/// </summary>
	protected CursorBase(CursorBase other, int flags)
		: base(flags)
	{
		returnType = other.returnType;
		parameterCount = other.parameterCount;
		genericParameterCount = other.genericParameterCount;
	}
}
