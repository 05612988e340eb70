/*
 * Turns a list of diff operations into highlight rectangles placed over laid-out text elements.
 * BuildEdits walks the operations in order and keeps a cursor made of an element index and a
 * character offset into the elements' combined text. Operations of the requested kind consume text
 * and get rectangles from AddRectangles. Equal operations only move the cursor forward. Any other
 * operation consumes no text here, and can add a thin vertical mark at the cursor when
 * AdditionalChangeMarks is on. FindPosition advances the cursor, and indexMap converts each
 * operation's position into the index stored in its EditContainer.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Comparison;

internal sealed class EditMapper
{
	private readonly SideBySideComparisonOptions options;

	public EditMapper(SideBySideComparisonOptions options)
	{
		this.options = options;
	}

	/// <summary>
	/// The elements must hold exactly the text of the requested-kind and Equal operations in
	/// sequence, or FindPosition runs off the end and returns -1.
	/// </summary>
	internal List<EditContainer> BuildEdits(List<DiffElement> elements, List<DiffOperation> operations, Operation operation, Dictionary<int, int> indexMap)
	{
		List<EditContainer> list = new List<EditContainer>();
		int elementIndex = 0;
		int charOffset = 0;
		for (int i = 0; i < operations.Count; i++)
		{
			DiffOperation diffOperation = operations[i];
			int endOffset;
			if (diffOperation.Operation == operation)
			{
				int nextIndex = FindPosition(elements, elementIndex, charOffset, diffOperation.Text.Length, out endOffset);
				EditContainer editContainer = new EditContainer(indexMap[i], diffOperation);
				AddRectangles(editContainer.Rects, elements, elementIndex, nextIndex, charOffset, endOffset);
				list.Add(editContainer);
				// The cursor moves only after AddRectangles has used the old start, because the
				// rectangles span from the old position to the new one.
				charOffset = endOffset;
				elementIndex = nextIndex;
			}
			else if (diffOperation.Operation == Operation.Equal)
			{
				elementIndex = FindPosition(elements, elementIndex, charOffset, diffOperation.Text.Length, out endOffset);
				charOffset = endOffset;
			}
			else if (options.AdditionalChangeMarks)
			{
				// This operation's text is not among these elements, so it takes no space. It gets
				// one marker rectangle at the current cursor instead of a highlight.
				EditContainer editContainer2 = new EditContainer(indexMap[i], diffOperation, true);
				double markX;
				int markIndex = elementIndex;
				// When the cursor is past the last element, the mark sits at the right edge of the
				// last character of the last element. Otherwise it sits at the left edge of the
				// character under the cursor.
				if (elementIndex == elements.Count)
				{
					markIndex--;
					markX = elements[markIndex].GetCharacterRectangle(elements[markIndex].GetText().Length - 1).URX;
				}
				else
				{
					markX = elements[markIndex].GetCharacterRectangle(charOffset).LLX;
				}
				// The mark is 0.4 units wide, centred on markX. It runs from the element's bottom
				// to a little above its top.
				Rectangle item = new Rectangle(markX - 0.2, elements[markIndex].GetRectangle().LLY, markX + 0.2, GetMarkTop(elements, markIndex), true);
				editContainer2.Rects.Add(item);
				list.Add(editContainer2);
			}
		}
		return list;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	private double GetMarkTop(List<DiffElement> elements, int index)
	{
		// The top is the element's URY plus 30% of its height. For example, an element of height
		// 10 with URY 100 gives 103.
		return 0.3 * elements[index].GetRectangle().Height + elements[index].GetRectangle().URY;
	}

	/// <summary>
	/// Returns the element index where a run of length characters ends, and sets endOffset to the
	/// offset inside that element. For lengths [5, 3], starting at (0, 2) with length 4: element 0
	/// has 3 characters left, so 1 remains and the offset resets to 0. In element 1, 1 − 3 &lt; 0,
	/// so the result is index 1 with endOffset 1. An exact fit returns the next index with offset
	/// 0, which can equal elements.Count. Running out of elements returns -1 with endOffset -1.
	/// </summary>
	private int FindPosition(List<DiffElement> elements, int startIndex, int startOffset, int length, out int endOffset)
	{
		int remaining = length;
		endOffset = -1;
		for (int i = startIndex; i < elements.Count; i++)
		{
			int available = elements[i].GetText().Length - startOffset;
			if (remaining - available == 0)
			{
				endOffset = 0;
				return i + 1;
			}
			if (remaining - available < 0)
			{
				endOffset = startOffset + remaining;
				return i;
			}
			startOffset = 0;
			remaining -= available;
		}
		return -1;
	}

	/// <summary>
	/// When the span stays inside one element, it yields a single rectangle between two character
	/// edges. Otherwise the first element is covered from the start character to its right edge,
	/// middle elements are cloned whole, and the end element is covered up to endOffset. All
	/// rectangles reuse each element's own vertical bounds.
	/// </summary>
	private void AddRectangles(List<Rectangle> rects, List<DiffElement> elements, int startIndex, int endIndex, int startOffset, int endOffset)
	{
		Rectangle bounds = elements[startIndex].GetRectangle();
		double left;
		if (startIndex == endIndex)
		{
			if (startOffset == 0)
			{
				left = elements[startIndex].GetRectangle().LLX;
			}
			else
			{
				left = elements[startIndex].GetCharacterRectangle(startOffset).LLX;
			}
			double right = elements[startIndex].GetCharacterRectangle(endOffset).LLX;
			rects.Add(new Rectangle(left, bounds.LLY, right, bounds.URY, true));
			return;
		}
		left = elements[startIndex].GetCharacterRectangle(startOffset).LLX;
		rects.Add(new Rectangle(left, bounds.LLY, bounds.URX, bounds.URY, true));
		// An end of (startIndex + 1, 0) means the span stops exactly at the first element's right
		// edge, so nothing more is added.
		if (endIndex != startIndex + 1 || endOffset != 0)
		{
			for (int i = startIndex + 1; i <= endIndex - 1; i++)
			{
				rects.Add((Rectangle)elements[i].GetRectangle().Clone());
			}
			// An end equal to elements.Count, or an offset of 0, means the span finished on an
			// element boundary, so no partial last rectangle is needed.
			if (endIndex != elements.Count)
			{
				bounds = elements[endIndex].GetRectangle();
				if (endOffset != 0)
				{
					left = elements[endIndex].GetCharacterRectangle(endOffset).LLX;
					rects.Add(new Rectangle(bounds.LLX, bounds.LLY, left, bounds.URY, true));
				}
			}
		}
	}
}
