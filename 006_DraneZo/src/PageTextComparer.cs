/*
 * Compares the text of two pages and maps the differences back onto each page's text elements. The
 * one shared TextFragmentSorter is given the first page's comparison area and exclusions, run on
 * that page, then given the second page's settings and run again, so the steps must stay in this
 * order. The two word strings are diffed, each non-equal operation gets a number, and EditMapper
 * builds deletion containers for the first page and insertion containers for the second, using the
 * same numbering.
 */
using DraneZo;
using DraneZo.Comparison;
using System.Collections.Generic;

internal sealed class PageTextComparer {
	private readonly Page firstPage;

	private readonly Page secondPage;

	private readonly TextFragmentSorter textSorter;

	private readonly EditMapper editMapper;

	private readonly SideBySideComparisonOptions options;

	private string leftText;

	private string rightText;

	internal PageTextComparer(Page page1, Page page2, TextFragmentSorter wrapper, EditMapper differWrapper, SideBySideComparisonOptions options) {
		firstPage = page1;
		secondPage = page2;
		textSorter = wrapper;
		editMapper = differWrapper;
		this.options = options;
	}

	internal string GetLeftText() {
		return leftText;
	}

	private void SetLeftText(string value) {
		leftText = value;
	}

	internal string GetRightText() {
		return rightText;
	}

	private void SetRightText(string value) {
		rightText = value;
	}

	internal List<DiffOperation> ComparePages(out List<EditContainer> container1, out List<EditContainer> container2) {
		textSorter.SetRegionRect(options.ComparisonArea1);
		// With ExcludeTables set, the exclusion list comes from CollectTableRectangles, built from
		// the area list and the page.
		textSorter.SetRegionRects((!options.ExcludeTables) ? options.ExcludeAreas1 : PageTableRegions.CollectTableRectangles(options.ExcludeAreas1, firstPage));
		string wordsString;
		List<DiffElement> list = textSorter.ExtractLines(firstPage, out wordsString);
		SetLeftText(wordsString);
		// The sorter must be set up again here; otherwise the first page's area and exclusions
		// would apply to the second page.
		textSorter.SetRegionRect(options.ComparisonArea2);
		textSorter.SetRegionRects((!options.ExcludeTables) ? options.ExcludeAreas2 : PageTableRegions.CollectTableRectangles(options.ExcludeAreas2, secondPage));
		List<DiffElement> list2 = textSorter.ExtractLines(secondPage, out wordsString);
		SetRightText(wordsString);
		// The diff uses a new default ComparisonOptions, not the side-by-side options held by this
		// class.
		TextDiffer differ = new TextDiffer(new ComparisonOptions());
		List<DiffOperation> list3 = differ.Diff(GetLeftText(), GetRightText());
		// One index map is passed to both builders, so a change has the same number on both sides.
		Dictionary<int, int> dictionary = BuildChangeIndices(list3);
		container1 = BuildDeletions(list, list3, dictionary);
		container2 = BuildInsertions(list2, list3, dictionary);
		return list3;
	}

	private static Dictionary<int, int> BuildChangeIndices(List<DiffOperation> ops) {
		Dictionary<int, int> dictionary = new Dictionary<int, int>();
		int num = 1;
		for (int i = 0; i < ops.Count; i++) {
			// Operations whose Operation value is 0 get no number; others are numbered from 1 by
			// position, so values [0, x, 0, y] give {1: 1, 3: 2}.
			if (ops[i].Operation != 0) {
				dictionary.Add(i, num++);
			}
		}
		return dictionary;
	}

	private List<EditContainer> BuildDeletions(List<DiffElement> pageContainers, List<DiffOperation> ops, Dictionary<int, int> indices) {
		return editMapper.BuildEdits(pageContainers, ops, Operation.Delete, indices);
	}

	private List<EditContainer> BuildInsertions(List<DiffElement> pageContainers, List<DiffOperation> ops, Dictionary<int, int> indices) {
		return editMapper.BuildEdits(pageContainers, ops, Operation.Insert, indices);
	}
}
