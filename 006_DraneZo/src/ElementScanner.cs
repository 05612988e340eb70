/*
 * Totals values over a list of graphics states. Each element is unwrapped to a node, and the
 * node's kind decides whether it adds an operand, a content height or nothing. Fits walks the list
 * forwards or backwards through a ListCursor3. As it walks, it raises some values to
 * OperandBase.DefaultLimit and inserts records, so calling it changes the list. The Sum methods
 * total an inclusive index range, and the Find methods return an index or -1.
 */
using System;
using System.Collections.Generic;

internal sealed class ElementScanner
{
	/// <summary>
	/// The limit is the Y component of size.
	/// </summary>
	public static bool FitsWithin(System.Collections.Generic.List<IGraphicsState2> list, IntVector3 size)
	{
		return FitsWithinCount(list, size.GetY());
	}

	public static bool FitsWithinCount(System.Collections.Generic.List<IGraphicsState2> list, int limit)
	{
		return Fits(list, limit, false);
	}

	public static bool FitsWithinCountReverse(System.Collections.Generic.List<IGraphicsState2> list, int limit)
	{
		return Fits(list, limit, true);
	}

	/// <summary>
	/// Returns false as soon as the running total reaches limit: with limit 10 and operands 4 then
	/// 6, the result is false. An empty list gives true.
	/// </summary>
	private static bool Fits(System.Collections.Generic.List<IGraphicsState2> list, int limit, bool reverse)
	{
		int total = 0;
		IQueue<IGraphicsState2> cursor = new ListCursor3<IGraphicsState2>(list, reverse ? list.Count : 0);
		while (reverse ? cursor.HasPrevious() : cursor.MoveNext())
		{
			WxyHolderBase node;
			if (reverse)
			{
				node = cursor.Previous().__nf5fdc134a990c66241c91d38();
			}
			else
			{
				node = cursor.Next().__nf5fdc134a990c66241c91d38();
			}
			// Focusable nodes add nothing to the total; a ValueRecord whose first operand is below
			// DefaultLimit is replaced in place by a copy holding DefaultLimit.
			if (node.IsFocusable())
			{
				ValueRecord record = (ValueRecord)node;
				if (record.ReadFirstOperand() < OperandBase.DefaultLimit)
				{
					cursor.Replace(new ValueRecord(record.GetOperand(), OperandBase.DefaultLimit, record.GetFlag(), record.GetParentNode(), record.IsWide()));
				}
			}
			else if (node.IsReplaced())
			{
				Segment segment = (Segment)node;
				total += segment.GetOperand();
				if (!reverse)
				{
					cursor.Previous();
				}
				// Reads the element before the segment, then steps forward again to restore the
				// position.
				node = (WxyHolderBase)cursor.Previous();
				cursor.Next();
				// If that earlier element can have children, a zero ValueRecord carrying
				// DefaultLimit is inserted at the cursor.
				if (node.CanHaveChildren())
				{
					cursor.Insert(new ValueRecord(0, OperandBase.DefaultLimit, false, (NodeBase6)null, false));
				}
				if (!reverse)
				{
					cursor.Next();
				}
			}
			else if (node.__n1dd1ccae5858e3b5b9281ca1())
			{
				if (node is OperatorRange)
				{
					OperatorRange range = (OperatorRange)node;
					if (range.Index() < OperandBase.DefaultLimit)
					{
						range.SetIndex(OperandBase.DefaultLimit);
					}
				}
				else if (node is PropertyDeclaration)
				{
					PropertyDeclaration declaration = (PropertyDeclaration)node;
					total += declaration.GetContent().GetY();
				}
			}
			else
			{
				// Any other node must be an OperandBase, or the cast throws.
				OperandBase operand = (OperandBase)node;
				total += operand.GetOperand();
			}
			if (total >= limit)
			{
				return false;
			}
		}
		return true;
	}

	public static int SumAll(System.Collections.Generic.List<IGraphicsState2> list)
	{
		return SumRange(list, 0, list.Count - 1);
	}

	public static int SumRange(System.Collections.Generic.List<IGraphicsState2> list, int start, int end)
	{
		IQueue<IGraphicsState2> cursor = new ListCursor3<IGraphicsState2>(list, start);
		// Counts end - start + 1 elements, so start 2 and end 4 cover three; elements of no listed
		// kind still count toward that number.
		int num = end - start + 1;
		int num2 = 0;
		while (cursor.MoveNext())
		{
			WxyHolderBase node = cursor.Next().__nf5fdc134a990c66241c91d38();
			if (node.CanHaveChildren())
			{
				num2 += ((OperandBase)node).GetOperand();
			}
			else if (node.IsReplaced())
			{
				num2 += ((OperandBase)node).GetOperand();
			}
			else if (node.IsBlock())
			{
				num2 += ((BracketedNode2)node).gbks().GetY();
			}
			else if (node.IsVoid())
			{
				num2 += ((BracketedNode)node).gbks().GetY();
			}
			else if (node.IsInline())
			{
				num2 += ((SeparatorNode)node).gbks().GetY();
			}
			num--;
			if (num == 0)
			{
				break;
			}
		}
		return num2;
	}

	/// <summary>
	/// Like SumRange, but only child-holding and replaced nodes add their operand.
	/// </summary>
	public static int SumRangeShallow(System.Collections.Generic.List<IGraphicsState2> list, int start, int end)
	{
		IQueue<IGraphicsState2> cursor = new ListCursor3<IGraphicsState2>(list, start);
		int num = end - start + 1;
		int num2 = 0;
		while (cursor.MoveNext())
		{
			WxyHolderBase node = cursor.Next().__nf5fdc134a990c66241c91d38();
			if (node.CanHaveChildren())
			{
				num2 += ((OperandBase)node).GetOperand();
			}
			else if (node.IsReplaced())
			{
				num2 += ((OperandBase)node).GetOperand();
			}
			num--;
			if (num == 0)
			{
				break;
			}
		}
		return num2;
	}

	public static int SumAllShallow(System.Collections.Generic.List<IGraphicsState2> list)
	{
		return SumRangeShallow(list, 0, list.Count - 1);
	}

	public static bool FirstIsActive(System.Collections.Generic.List<IGraphicsState2> list)
	{
		bool result = false;
		if (list.Count != 0)
		{
			IGraphicsState2 first = list[0];
			// Checks either the first element's own node or its first child's node, chosen by
			// __ndf5ce03034fbb13ec55df085.
			result = first.__ndf5ce03034fbb13ec55df085() ? first.__nf5fdc134a990c66241c91d38().IsSelectable() : first.__n2483736643e9528f3eb23396()[0].__nf5fdc134a990c66241c91d38().IsSelectable();
		}
		return result;
	}

	/// <summary>
	/// Scans down from index for an OperandBase that can have children; an index at or past the
	/// end, or no match, gives -1.
	/// </summary>
	public static int FindLastStart(System.Collections.Generic.List<IGraphicsState2> list, int index)
	{
		OperandBase operand = null;
		if (index < list.Count)
		{
			for (int i = index; i > -1; i--)
			{
				operand = list[i] as OperandBase;
				if (operand != null && operand.CanHaveChildren())
				{
					return i;
				}
			}
		}
		return -1;
	}

	public static int FindNextStart(System.Collections.Generic.List<IGraphicsState2> list, int index)
	{
		OperandBase operand = null;
		if (index < list.Count)
		{
			for (int i = index; i < list.Count; i++)
			{
				operand = list[i] as OperandBase;
				if (operand != null && operand.CanHaveChildren())
				{
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Scans down from index - 1; if nothing matches, the loop ends at -1, which is returned.
	/// </summary>
	public static int FindPrecedingBreak(System.Collections.Generic.List<IGraphicsState2> list, int index)
	{
		int i;
		for (i = index - 1; i >= 0; i--)
		{
			OperandBase operand = (OperandBase)list[i];
			if (operand.IsFocusable() && operand.ReadFirstOperand() < OperandBase.DefaultLimit)
			{
				break;
			}
		}
		return i;
	}
}
