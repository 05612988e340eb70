/*
 * Keeps workingValues as the base points array while isDirty is false, and as a private copy once
 * EnsureOwnArray runs with the flag set. Seek writes the working values back into points before it
 * calculates.
 */
using System;
using System.Runtime.CompilerServices;


internal abstract class SnapshotArrayBase : ShapeSegment, IScalable2, IRowCursor, FormulaCopy
{
	protected FormulaValue2[] workingValues;

	[SpecialName]
	public override bool Visible()
	{
		return isDirty;
	}

	[SpecialName]
	public override void IsCopyOnWrite(bool value)
	{
		// Clearing the flag points workingValues back at the shared array and drops any private
		// copy.
		isDirty = value;
		if (!value)
		{
			workingValues = points;
		}
	}

	public void EnsureOwnArray()
	{
		if (isDirty)
		{
			// The copy takes its length from points. It is made only while the flag is set.
			workingValues = new FormulaValue2[points.Length];
			Array.Copy(points, 0, workingValues, 0, workingValues.Length);
		}
	}

	public FormulaValue2 Current2()
	{
		if (isDirty)
		{
			return new FormulaFunction(sourceState.ResultClass(), sourceState.GetToken(), workingValues);
		}
		sourceState.ClearCache();
		return sourceState;
	}

	public FormulaValue2 Seek(bool skipDependent)
	{
		if (isDirty)
		{
			// When dirty, the edits are pushed into points first. If the state is dependent on the
			// node, the method returns null when skipDependent is set, and otherwise returns a
			// FormulaFunction over a fresh copy, so the caller does not share workingValues.
			Array.Copy(workingValues, 0, points, 0, workingValues.Length);
			if (sourceState.IsDependent(node, true))
			{
				if (skipDependent)
				{
					return null;
				}
				FormulaValue2[] array = new FormulaValue2[workingValues.Length];
				Array.Copy(workingValues, 0, array, 0, array.Length);
				return new FormulaFunction(sourceState.ResultClass(), sourceState.GetToken(), array);
			}
		}
		else if (skipDependent && sourceState.IsDependent(node, true))
		{
			return null;
		}
		sourceState.ClearCache();
		return sourceState.Calculate(node);
	}

	[SpecialName]
	public FormulaValue2 Peek()
	{
		return null;
	}

	[SpecialName]
	public bool IsEmpty()
	{
		return false;
	}

	public SnapshotArrayBase(EvalContext3 context, FormulaFunction function, FormulaValue2[] values, int firstIndex, int secondIndex)
		: base(context, function, values, firstIndex, secondIndex)
	{
		// Starts out as the same array instance that is passed in, not a copy.
		workingValues = values;
	}

	public abstract bool SetElementAt(int index, FormulaValue2 value);
}
