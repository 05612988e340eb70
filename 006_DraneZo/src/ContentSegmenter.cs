/*
 * Splits a page's content operators into groups that each end with a painting operator, while
 * tracking the graphics state. Segment walks the page's operator list once. Save, restore, text
 * brackets, matrix changes and the other listed state-setting operators update the state but are
 * not stored. Every other operator collects in a pending list until a fill or stroke type operator
 * closes the group, and each group is built with a copy of the state at that moment. GetGroups
 * only returns what Segment has filled, so Segment must run first.
 */
using DraneZo;
using DraneZo.Operators;
using System.Collections.Generic;

internal sealed class ContentSegmenter
{
	private mhe page;

	/// <summary>
	/// Nesting count of BT/ET pairs; every operator seen while it is above zero is dropped from the
	/// groups.
	/// </summary>
	private int textDepth;

	private List<aos> groups;

	private List<DraneZo.Operator> pending;

	private ura state;

	private Stack<ura> states;

	public ContentSegmenter(mhe source)
	{
		groups = new List<aos>();
		pending = new List<DraneZo.Operator>();
		state = new ura();
		states = new Stack<ura>();
		page = source;
	}

	public List<aos> GetGroups()
	{
		return groups;
	}

	private bool IsPaintingOperator(DraneZo.Operator op)
	{
		// Seven fill and stroke variants close a group; clipping and path-building operators do
		// not.
		if (op is DraneZo.Operators.Fill || op is DraneZo.Operators.Stroke || op is DraneZo.Operators.ClosePathFillStroke || op is DraneZo.Operators.ClosePathStroke || op is DraneZo.Operators.EOFill || op is DraneZo.Operators.FillStroke || op is DraneZo.Operators.EOFillStroke)
		{
			return true;
		}
		return false;
	}

	public void Segment()
	{
		DraneZo.Operator @operator = null;
		OperatorCollection contents = page.dfoy().Contents;
		foreach (DraneZo.Operator item in contents)
		{
			@operator = item;
			// Saved states are copies, so later changes to the current state leave them untouched;
			// a GRestore with nothing saved leaves the current state as it is.
			if (@operator is GSave)
			{
				states.Push(state.fger());
			}
			else if (@operator is GRestore)
			{
				if (states.Count > 0)
				{
					state = states.Pop();
				}
			}
			else if (@operator is BT)
			{
				textDepth++;
			}
			else if (@operator is ET)
			{
				textDepth--;
			}
			else if (@operator is ConcatenateMatrix)
			{
				ConcatenateMatrix concatenateMatrix = @operator as ConcatenateMatrix;
				// The operator's matrix is multiplied with the current one, and the product
				// becomes the new current matrix.
				state.fget(concatenateMatrix.Matrix.Multiply(state.fges()));
			}
			// Every operator reaches the state here, including the ones skipped just below.
			state.fgez(@operator);
			// BT is skipped too, since textDepth is already 1 after the increment above, and ET is
			// named because its decrement can bring the depth back to 0.
			if (textDepth != 0 || @operator is ET || @operator is GRestore || @operator is GSave || @operator is Do || @operator is ConcatenateMatrix || @operator is GS || @operator is SetColorSpace || @operator is SetColorSpaceStroke || @operator is SetAdvancedColorStroke || @operator is SetAdvancedColor || @operator is SetLineWidth || @operator is SetColorStroke || @operator is SetColor)
			{
				continue;
			}
			pending.Add(@operator);
			if (IsPaintingOperator(@operator))
			{
				// The group gets a copy of the state, so later operators cannot change the state a
				// finished group holds.
				aos item2 = new aos(page, pending, state.fger());
				groups.Add(item2);
				pending = new List<DraneZo.Operator>();
			}
		}
		// Operators after the last painting operator still form a final group, with the state as
		// it is at the end.
		if (pending.Count > 0)
		{
			aos item3 = new aos(page, pending, state.fger());
			groups.Add(item3);
		}
	}
}
