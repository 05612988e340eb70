/*
 * A formula node with two reserved argument slots, filled from outside: Contains writes into
 * firstSlot and Remove writes into secondSlot, and both always return false. SyncFrom refreshes
 * every other slot from originalPoints. Current2 and Seek return either sourceState itself or,
 * when isDirty is set, a new FormulaFunction built from a copy of the current points.
 */
using System;

internal sealed class PairedSlotNode : ShapeSegment, ICursorSet, IRowCursor, FormulaCopy
{
	private readonly int firstSlot;
	private readonly int secondSlot;

	public PairedSlotNode(EvalContext3 context, FormulaFunction function, FormulaValue2[] arguments, int startIndex, int endIndex, int firstSlot, int secondSlot) : base(context, function, arguments, startIndex, endIndex)
	{
		this.firstSlot = firstSlot;
		this.secondSlot = secondSlot;
	}

	private PairedSlotNode(PairedSlotNode other) : base(other)
	{
		firstSlot = other.firstSlot;
		secondSlot = other.secondSlot;
	}

	/// <summary>
	/// context is unused; the copy takes its slot indices from this node through the private
	/// constructor.
	/// </summary>
	public override FormulaCopy CloneWith(EvalContext3 context)
	{
		return new PairedSlotNode(this);
	}

	public override void SyncFrom(EvalContext3 context)
	{
		base.SyncFrom(context);
		// With two or fewer original points, only the base sync applies.
		if (originalPoints.Length <= 2)
		{
			return;
		}
		// Example: with four points and slots 1 and 3, only indices 0 and 2 are re-resolved. Null
		// originals are left as they are.
		for (int index = 0; index < originalPoints.Length; index++)
		{
			if (index != firstSlot && index != secondSlot && originalPoints[index] != null)
			{
				points[index] = originalPoints[index].Resolve(context);
			}
		}
	}

	public bool Contains(FormulaValue2 value)
	{
		points[firstSlot] = value;
		return false;
	}

	public bool Remove(FormulaValue2 value)
	{
		points[secondSlot] = value;
		return false;
	}

	public FormulaValue2 Current2()
	{
		if (isDirty)
		{
			// Copying the array keeps the new function from sharing this node's points, which
			// Contains and Remove keep overwriting.
			FormulaValue2[] copy = new FormulaValue2[points.Length];
			Array.Copy(points, 0, copy, 0, copy.Length);
			return new FormulaFunction(sourceState.ResultClass(), sourceState.GetToken(), copy);
		}
		sourceState.ClearCache();
		return sourceState;
	}

	public FormulaValue2 Seek(bool reset)
	{
		// With reset set, a dependent node yields null. Without reset, a dirty dependent node
		// yields a rebuilt function. Every other case clears the cache and recalculates node.
		if (reset)
		{
			if (sourceState.IsDependent(node, true))
			{
				return null;
			}
		}
		else if (isDirty && sourceState.IsDependent(node, true))
		{
			FormulaValue2[] copy = new FormulaValue2[points.Length];
			Array.Copy(points, 0, copy, 0, copy.Length);
			return new FormulaFunction(sourceState.ResultClass(), sourceState.GetToken(), copy);
		}
		sourceState.ClearCache();
		return sourceState.Calculate(node);
	}

	public FormulaValue2 Peek()
	{
		return null;
	}

	public bool IsEmpty()
	{
		return false;
	}
}
