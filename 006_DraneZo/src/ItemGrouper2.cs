/*
 * Cuts a list of boxes into consecutive blocks by width, each wrapped as a ColumnLayout over a
 * segment of the shared list together with the width limit. BuildRows drives everything through
 * shared cursor fields: each pass takes leading Space boxes plus one more box, adds boxes while
 * the running width stays within the limit, absorbs the Space boxes that follow, then saves the
 * block and resets the width counters.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemGrouper2 : ITableBuilder
{
	private List<ColumnLayout> completedBlocks;
	private double curWidth;
	private double curXlimit;
	private List<IGraphicsState> charBoxes;
	private double curX;
	private int intervalIndex;
	private int curStart;

	public List<ColumnLayout> BuildRows(List<IGraphicsState> boxes, IIndentRule options)
	{
		Initialize(boxes);
		while (intervalIndex < charBoxes.Count)
		{
			curXlimit = options.maxIntervalWidth();
			// Always consumes at least one box, so a box wider than the limit still forms its own
			// block and the loop ends.
			LoadSpaceChars();
			LoadNonSpaceChars();
			LoadSpaceChars2();
			SaveBlock();
		}
		return completedBlocks;
	}

	private void Initialize(List<IGraphicsState> boxes)
	{
		completedBlocks = new List<ColumnLayout>();
		this.charBoxes = boxes;
		curStart = 0;
		intervalIndex = 0;
		curX = 0;
		curWidth = 0;
	}

	private void SaveBlock()
	{
		ListSegment<IGraphicsState> crtBox = new ListSegment<IGraphicsState>(charBoxes);
		crtBox.SetOffset(curStart);
		crtBox.SetEndIndex(intervalIndex);
		ColumnLayout newBlock = new ColumnLayout(curXlimit, crtBox);
		completedBlocks.Add(newBlock);
		curStart = intervalIndex;
		curX = 0;
		curWidth = 0;
	}

	private void LoadSpaceChars2()
	{
		while (intervalIndex < charBoxes.Count)
		{
			IGraphicsState nextChar = charBoxes[intervalIndex];
			if (nextChar.GetColor() != ColorValue3.Space)
				break;
			curX += nextChar.GetMiterLimit();
			intervalIndex++;
		}
	}

	private void LoadNonSpaceChars()
	{
		while (intervalIndex < charBoxes.Count)
		{
			IGraphicsState nextChar = charBoxes[intervalIndex];
			// Example: with limit 10 and widths 4, 4, 4, the first step takes 4, this loop adds 4
			// to reach 8, and it stops because 12 exceeds 10.
			if (curX + nextChar.GetMiterLimit() > curXlimit)
				break;
			curX += nextChar.GetMiterLimit();
			curWidth += nextChar.GetMiterLimit();
			intervalIndex++;
		}
	}

	private void LoadSpaceChars()
	{
		while (intervalIndex < charBoxes.Count)
		{
			IGraphicsState nextChar = charBoxes[intervalIndex];
			curX += nextChar.GetMiterLimit();
			curWidth += nextChar.GetMiterLimit();
			intervalIndex++;
			if (nextChar.GetColor() != ColorValue3.Space)
				break;
		}
	}
}
