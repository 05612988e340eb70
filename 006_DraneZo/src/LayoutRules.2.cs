/*
 * Resolves overlaps between the anchors of a cell's lines and items that a filter finds near them.
 * Shared static ratios shrink each search box by the anchor's spacing. A static offset shifts the
 * follow-up searches. For each line, ResolveOverlaps either covers a single anchor at once or
 * opens a run of anchors. When a later anchor's top matches a found item, the whole run is marked
 * covered. Matched items have a member set through NoteService, and the returned value is
 * released.
 */
using System;
internal sealed class LayoutRules : LayoutBase
{
	public static double HeightRatio;

	public static double WidthRatio;

	public static int Offset;
	/// <summary>
	/// With these defaults, an anchor of width 10 and spacing 2 is searched with width 10 - 2 * 0.3
	/// = 9.4.
	/// </summary>
	static LayoutRules()
	{
		LayoutRules.HeightRatio = 0.2;
		LayoutRules.WidthRatio = 0.3;
		LayoutRules.Offset = 1;
	}
	public LayoutRules()
	{
		LayoutRules.Initialize(this);
	}
	protected static void Initialize(LayoutRules rules)
	{
	}
	public static void ResolveOverlaps(Cell2 cell, Filter filter)
	{
		int index = 0;
		IDescriptionWriter<object> found = null;
		int start = 0;
		int lineIndex = 0;
		IDescriptionWriter<object> lines = cell.Lines;
		while (lineIndex < lines.Count)
		{
			LayoutLine line = (LayoutLine)lines[lineIndex];
			lineIndex++;
			index = 0;
			// start is -1 while no run is open; otherwise it holds the index of the anchor where
			// the open run began.
			start = -1;
			IDescriptionWriter<object> anchors = line.Anchors;
			int i = 0;
			while (i < anchors.Count)
			{
				Anchor anchor = (Anchor)anchors[i];
				i++;
				if (start == -1)
				{
					found = filter.FindItems(anchor.X, anchor.Y, anchor.Width - anchor.Spacing() * LayoutRules.WidthRatio, anchor.Height - LayoutRules.HeightRatio * anchor.Spacing(), false);
					int j = 0;
					while (j < found.Count)
					{
						object item = found[j];
						j++;
						// An item matches when one of its members lies within 1 of the anchor's X,
						// or within 1 of the previous anchor's Y.
						if (RuleChecker.IsNear(NoteService.GetMember(item, StringTable.Get(392092539), 847852583, true), anchor.X, new RuleValue<double>(1.0, true)) || (anchor.Previous != null && RuleChecker.IsNear(NoteService.GetMember(item, StringTable.Get(392092539), 847852583, true), anchor.Previous.Y, new RuleValue<double>(1.0, true))))
						{
							// If a second member is also within 1 of the anchor's Y, only this
							// anchor is covered and no run opens; otherwise a run opens at this
							// anchor.
							if (RuleChecker.IsNear(NoteService.GetMember(item, StringTable.Get(392092534), 2089909180, true), anchor.Y, new RuleValue<double>(1.0, true)))
							{
								anchor.Covered = true;
								NoteService.Release(NoteService.SetMember(item, StringTable.Get(390419815), 1716636610, true));
								start = -1;
								break;
							}
							start = index;
							break;
						}
					}
				}
				else
				{
					double top = anchor.Y;
					int tolerance = 1;
					// With a descent, the expected top moves down by the descent and the match
					// tolerance widens from 1 to 2.
					if (anchor.HasDescent())
					{
						top -= anchor.GetDescent();
						tolerance = 2;
					}
					found = filter.FindItems(anchor.X + LayoutRules.Offset, top - LayoutRules.Offset, anchor.Width - anchor.Spacing() * LayoutRules.WidthRatio, anchor.Height - LayoutRules.HeightRatio * anchor.Spacing(), false);
					if (found.Count == 0)
					{
						start = -1;
					}
					int k = 0;
					while (k < found.Count)
					{
						object item = found[k];
						k++;
						if (RuleChecker.IsNear(NoteService.GetMember(item, StringTable.Get(392092534), 2089909180, true), top, new RuleValue<double>(tolerance, true)))
						{
							// Covers every anchor from start through the current one, inclusive;
							// for example, start 2 at index 4 marks anchors 2, 3 and 4.
							int end = index + 1;
							for (int m = start; m < end; m++)
							{
								((Anchor)line.Anchors[m]).Covered = true;
							}
							NoteService.Release(NoteService.SetMember(item, StringTable.Get(390419815), 1716636610, true));
							break;
						}
					}
				}
				// index always equals the position of the anchor just handled, because it is reset
				// to 0 for each line.
				index++;
			}
		}
	}
}
