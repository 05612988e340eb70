/*
 * Groups page text into ordered elements around detected tables. QueryByFilter sorts the
 * bounding-box wrappers with the injected comparer into one linked list. For each text path in
 * turn, it claims matching wrappers and layout tables, removing them from the shared lists, so
 * each goes to at most one table and the order of paths decides ownership. Per table it emits the
 * layout tables above it, rows from its lower wrappers and a block built from its fragment lines;
 * leftovers come last. QueryByOrder instead builds one block from a cell's fragments, splitting
 * lines where the tops drop.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;

internal sealed class TextBlockBuilder4 : IQueryProvider
{
	private readonly IComparer<TextFragmentBase> _comparer;

	internal TextBlockBuilder4(IComparer<TextFragmentBase> comparer)
	{
		_comparer = comparer;
	}

	public IEnumerable<IPageElement> QueryByFilter(PageAnnotationCollector pageFeature)
	{
		// The result order is, for each table, the layout tables above it, then its lower rows,
		// then its block. After all tables come the unclaimed wrappers as rows, then the unclaimed
		// layout tables.
		var result = new List<IPageElement>();

		// The boxes are copied into a new list, so sorting does not reorder the collector's own
		// collection.
		var sortedTfWrappers = SortByXAxis(new List<TextFragmentBase>(pageFeature.BoundingBoxes));
		var sortedLayoutTfWrappers = new LinkedList<AbsorbedTableBuilder>();

		foreach (var layoutTable in pageFeature.AbsorbedTables)
			sortedLayoutTfWrappers.AddLast(layoutTable);

		foreach (var table in pageFeature.TextPaths)
		{
			var classification = AllocateTfWrappers(table, sortedTfWrappers);
			result.AddRange(TakeTablesAbove(table, sortedLayoutTfWrappers));
			result.AddRange(LowerBoundingBoxesToCompoundRows(classification.Groups));
			result.Add(LinkedListOfTextFragmentsToBlock(table, pageFeature, classification));
		}

		result.AddRange(TextFragmentWrappersToElements(sortedTfWrappers));
		result.AddRange(sortedLayoutTfWrappers);

		return result;
	}

	public IEnumerable<IPageElement> QueryByOrder(CellContent cellContent)
	{
		var block = new ScopeBuilder(null);
		var blocks = new List<IPageElement> { block };

		// An empty cell still yields one block with one scope holding an empty collection that has
		// no text style.
		if (cellContent.GetFragments().Count == 0)
		{
			block.PushScope(0).AddChild(new FragmentCollection((TextState)null));
			return blocks;
		}

		List<List<TextFragment>> lineChanges = SeparateLines(cellContent.GetFragments());
		TreeNode13 line;
		FragmentCollection prevCollection = null;

		for (var lineIndex = 0; lineIndex < lineChanges.Count; lineIndex++)
		{
			var fragments = lineChanges[lineIndex];

			line = block.PushScope(lineIndex);

			AddTextToLine(fragments, line, null, cellContent, ref prevCollection);

			// Every line except the last gets a trailing BinaryNode3. The collection is reset so
			// that the next line never continues this line's run.
			if (lineIndex != lineChanges.Count - 1)
			{
				line.AddChild(new BinaryNode3());
				prevCollection = null;
			}
		}

		return blocks;
	}

	private static List<List<TextFragment>> SeparateLines(TextFragmentCollection pageTextFragments)
	{
		var lineChanges = new List<List<TextFragment>>();

		if (pageTextFragments.Count == 0)
			return lineChanges;

		lineChanges.Add(new List<TextFragment>());

		int lineNumber;
		var prevTfBottom = pageTextFragments[1].Rectangle.URY - 0.001;

		lineNumber = 0;

		foreach (var tf in pageTextFragments)
		{
			if (tf.Rectangle.URY < prevTfBottom)
			{
				lineNumber++;
				prevTfBottom = tf.Rectangle.URY;
				lineChanges.Add(new List<TextFragment>());
			}

			lineChanges[lineNumber].Add(tf);
		}

		return lineChanges;
	}

	private LinkedList<TextFragmentBase> SortByXAxis(List<TextFragmentBase> tfWrappers)
	{
		// The resulting order comes entirely from the injected comparer. The linked list lets
		// later steps remove claimed nodes while walking.
		tfWrappers.Sort(_comparer);

		var sortedTfWrappers = new LinkedList<TextFragmentBase>();

		foreach (var tfw in tfWrappers)
			sortedTfWrappers.AddLast(tfw);

		return sortedTfWrappers;
	}

	/// <summary>
	/// Each wrapper's bounds are classified against the table's points, and claimed wrappers are
	/// removed from the shared list. Done, Ready and Waiting collect content, before and deferred
	/// wrappers, while lower ones become Groups rows. Unclaimed wrappers stay in the list for later
	/// tables.
	/// </summary>
	private BufferGroups AllocateTfWrappers(TextPathBase table, LinkedList<TextFragmentBase> sortedTfWrappers)
	{
		LinkedListNode<TextFragmentBase>? currentTfwNode = sortedTfWrappers.First;
		List<TextFragmentBase>? lowerBoundingBoxes = null;
		var classification = new BufferGroups();
		while (currentTfwNode != null)
		{
			// The successor is saved first because a removed node no longer links to the rest of
			// the list.
			var nextNode = currentTfwNode.Next;
			var tfAreaClassification = GeometryHelper.ClassifyBoundingBox(currentTfwNode.Value.GetBounds(), table.GetPoints());

			// The walk stops at the first wrapper classified Lower, so the comparer's order
			// decides which wrappers this table examines.
			if (tfAreaClassification == GeometryHelper.RelationKind.Lower)
				break;

			switch (tfAreaClassification)
			{
				case GeometryHelper.RelationKind.Intersected:
				case GeometryHelper.RelationKind.Contained:
					TextFragment? matchedTf;
					// A wrapper in or across the table is matched to its nearest fragment. Failing
					// that, it moves to the lower rows only when its centre is above the table's
					// midpoint; otherwise it stays in the list.
					if (TryMatchTf(table, currentTfwNode.Value, out matchedTf))
					{
						currentTfwNode.Value.SetOwner(TextFragmentBase.ContentRegion.Content);
						currentTfwNode.Value.SetFragment(matchedTf);
						classification.Done.Add(currentTfwNode.Value);
						sortedTfWrappers.Remove(currentTfwNode);
					}
					else if (IsLowerHalf(table, currentTfwNode.Value))
					{
						currentTfwNode.Value.SetOwner(TextFragmentBase.ContentRegion.Lower);
						lowerBoundingBoxes ??= new List<TextFragmentBase>();
						lowerBoundingBoxes.Add(currentTfwNode.Value);
						sortedTfWrappers.Remove(currentTfwNode);
					}

					break;
				case GeometryHelper.RelationKind.LeftTop:
				case GeometryHelper.RelationKind.RightTop:
					Point titleMin, titleMax;
					GeometryHelper.GetTableCoordinates(table.GetPoints(), out titleMin, out titleMax);
					// The band is a tenth of the table height per fragment line. For example,
					// height 100 with 5 lines gives 2, so the wrapper's bottom must lie strictly
					// within 2 of the table's minimum Y.
					var titleThickness = 0.1 * (titleMax.Y - titleMin.Y) / table.GetFragmentLines().Count;

					if (currentTfwNode.Value.GetBounds().LLY < titleMin.Y + titleThickness &&
						currentTfwNode.Value.GetBounds().LLY > titleMin.Y - titleThickness)
					{
						currentTfwNode.Value.SetOwner(
							tfAreaClassification == GeometryHelper.RelationKind.RightTop
								? TextFragmentBase.ContentRegion.OverRight
								: TextFragmentBase.ContentRegion.OverLeft);
						// OverRight wrappers are deferred until after the lines, while OverLeft
						// ones are added before them.
						if (currentTfwNode.Value.GetOwner() == TextFragmentBase.ContentRegion.OverRight)
							classification.Waiting.Add(currentTfwNode.Value);
						else
							classification.Ready.Add(currentTfwNode.Value);
						sortedTfWrappers.Remove(currentTfwNode);
					}

					break;
				case GeometryHelper.RelationKind.Higher:
					// Higher wrappers always go to the lower rows, with no further test.
					currentTfwNode.Value.SetOwner(TextFragmentBase.ContentRegion.Lower);
					lowerBoundingBoxes ??= new List<TextFragmentBase>();
					lowerBoundingBoxes.Add(currentTfwNode.Value);
					sortedTfWrappers.Remove(currentTfwNode);

					break;
				case GeometryHelper.RelationKind.Left:
					// A wrapper taller than the whole table is moved only when its centre is above
					// the midpoint; otherwise it stays in the list. A shorter one is claimed as an
					// OverLeft heading.
					if (IsLineOrphan(table, currentTfwNode.Value))
					{
						if (IsLowerHalf(table, currentTfwNode.Value))
						{
							currentTfwNode.Value.SetOwner(TextFragmentBase.ContentRegion.Lower);
							lowerBoundingBoxes ??= new List<TextFragmentBase>();
							lowerBoundingBoxes.Add(currentTfwNode.Value);
							sortedTfWrappers.Remove(currentTfwNode);
						}
					}
					else
					{
						currentTfwNode.Value.SetOwner(TextFragmentBase.ContentRegion.OverLeft);
						classification.Ready.Add(currentTfwNode.Value);
						sortedTfWrappers.Remove(currentTfwNode);
					}

					break;
				case GeometryHelper.RelationKind.Right:
					// This mirrors the Left case, but a shorter wrapper is deferred as OverRight.
					if (IsLineOrphan(table, currentTfwNode.Value))
					{
						if (IsLowerHalf(table, currentTfwNode.Value))
						{
							currentTfwNode.Value.SetOwner(TextFragmentBase.ContentRegion.Lower);
							lowerBoundingBoxes ??= new List<TextFragmentBase>();
							lowerBoundingBoxes.Add(currentTfwNode.Value);
							sortedTfWrappers.Remove(currentTfwNode);
						}
					}
					else
					{
						classification.Waiting.Add(currentTfwNode.Value);
						currentTfwNode.Value.SetOwner(TextFragmentBase.ContentRegion.OverRight);
						sortedTfWrappers.Remove(currentTfwNode);
					}

					break;
				default:
					break;
			}

			currentTfwNode = nextNode;
		}

		if (lowerBoundingBoxes is not null)
			SortTfWrappersIntoLowerChainRows(lowerBoundingBoxes, classification.Groups);
		return classification;
	}

	/// <summary>
	/// A match is refused when the table has no positive content height, or when the wrapper
	/// exceeds 1.3 average rows. For example, height 60 over 3 lines gives rows of 20, so a wrapper
	/// of 27 (over 26) is refused. Otherwise the fragment nearest by distance from the wrapper's
	/// right-edge middle to each fragment's left-edge middle wins, and ties keep the first.
	/// </summary>
	private static bool TryMatchTf(TextPathBase table, TextFragmentBase contentTfw,
		out TextFragment? matchedTf)
	{
		matchedTf = null;

		var contentHeight = GeometryHelper.GetContentHeight(table.GetPoints());
		if (contentHeight <= 0)
			return false;

		var contentRowHeight = contentHeight / table.GetFragmentLines().Count;

		if (contentTfw.GetBounds().Height > 1.3 * contentRowHeight)
			return false;

		var contentTfwCenter = new Point(contentTfw.GetBounds().URX,
			contentTfw.GetBounds().LLY + (contentTfw.GetBounds().URY - contentTfw.GetBounds().LLY) / 2);
		var tfCenter = new Point(0, 0);
		var minDist = double.MaxValue;

		TextFragment? closestTf = null;

		foreach (var row in table.GetFragmentLines())
		foreach (var tf in row)
		{
			tfCenter.X = tf.Rectangle.LLX;
			tfCenter.Y = tf.Rectangle.LLY + (tf.Rectangle.URY - tf.Rectangle.LLY) / 2;

			var dist = Point.Distance(contentTfwCenter, tfCenter);
			if (dist < minDist)
			{
				closestTf = tf;
				minDist = dist;
			}
		}

		if (closestTf is null)
			return false;

		matchedTf = closestTf;
		return true;
	}

	private static bool IsLowerHalf(TextPathBase table, TextFragmentBase contentTfw)
	{
		Point titleMin, titleMax;
		GeometryHelper.GetTableCoordinates(table.GetPoints(), out titleMin, out titleMax);
		// The result is true when the wrapper's vertical centre is above the table's vertical
		// midpoint, on the Y axis.
		var boundaryY = titleMin.Y + (titleMax.Y - titleMin.Y) / 2;
		var contentCenterY = contentTfw.GetBounds().LLY + (contentTfw.GetBounds().URY - contentTfw.GetBounds().LLY) / 2;
		return contentCenterY > boundaryY;
	}

	private static bool IsLineOrphan(TextPathBase table, TextFragmentBase contentTfw)
	{
		Point titleMin, titleMax;
		GeometryHelper.GetTableCoordinates(table.GetPoints(), out titleMin, out titleMax);

		// The wrapper counts as orphaned when its height exceeds the full height of the table.
		return contentTfw.GetBounds().URY - contentTfw.GetBounds().LLY > titleMax.Y - titleMin.Y;
	}

	private void SortTfWrappersIntoLowerChainRows(
		List<TextFragmentBase> lowerBoundingBoxes,
		List<List<TextFragmentBase>> lowerChainBoundingBoxes)
	{
		// The list is sorted in place, so callers wanting to keep their order pass a copy. Each
		// box is classified against only the immediately preceding box, not the ends of its chain.
		lowerBoundingBoxes.Sort(_comparer);

		List<TextFragmentBase>? currentChain = null;
		TextFragmentBase? prevBbox = null;

		foreach (var bbox in lowerBoundingBoxes)
		{
			if (prevBbox is null)
			{
				currentChain = new List<TextFragmentBase>();
				currentChain.Add(bbox);
				prevBbox = bbox;

				lowerChainBoundingBoxes.Add(currentChain);
				continue;
			}

			switch (GeometryHelper.ClassifyBoundingBox(bbox.GetBounds(), prevBbox.GetBounds().ToPoints()))
			{
				case GeometryHelper.RelationKind.Left:
				case GeometryHelper.RelationKind.LeftBottom:
					// A box to the left is prepended and one to the right is appended; any other
					// relation starts a new row.
					currentChain.Insert(0, bbox);
					break;
				case GeometryHelper.RelationKind.Right:
				case GeometryHelper.RelationKind.RightBottom:
					currentChain.Add(bbox);
					break;
				default:
					currentChain = new List<TextFragmentBase>();
					currentChain.Add(bbox);
					lowerChainBoundingBoxes.Add(currentChain);
					break;
			}

			prevBbox = bbox;
		}
	}

	/// <summary>
	/// Layout tables whose top is above this table's midpoint are removed from the shared list and
	/// returned in list order, so later tables cannot take them.
	/// </summary>
	private static IEnumerable<AbsorbedTableBuilder> TakeTablesAbove(TextPathBase table,
		LinkedList<AbsorbedTableBuilder> layoutTables)
	{
		var tablesAbove = new List<AbsorbedTableBuilder>();
		var currentNode = layoutTables.First;

		while (currentNode != null)
		{
			var nextNode = currentNode.Next;
			if (IsTableAbove(table, currentNode.Value))
			{
				tablesAbove.Add(currentNode.Value);
				layoutTables.Remove(currentNode);
			}

			currentNode = nextNode;
		}

		return tablesAbove;
	}

	private static bool IsTableAbove(TextPathBase table, AbsorbedTableBuilder layoutTable)
	{
		var layoutTop = layoutTable.GetPageRect().URY;
		Point titleMin, titleMax;
		GeometryHelper.GetTableCoordinates(table.GetPoints(), out titleMin, out titleMax);
		var boundaryY = titleMin.Y + (titleMax.Y - titleMin.Y) / 2;
		return layoutTop > boundaryY;
	}

	private static IEnumerable<Validator> LowerBoundingBoxesToCompoundRows(
		List<List<TextFragmentBase>> lowerChainBoundingBoxes)
	{
		var rowsList = new List<Validator>();
		foreach (var chainTfw in lowerChainBoundingBoxes)
		{
			var compoundRow = new ImageElement();
			foreach (var tfw in chainTfw)
				compoundRow.AddItem(tfw);
			rowsList.Add(compoundRow);
		}

		return rowsList;
	}

	private static Validator LinkedListOfTextFragmentsToBlock(TextPathBase table, IItemSource pageFeature,
		BufferGroups classification)
	{
		// Done wrappers go into a list that AddTextToLine consumes as it meets their matched
		// fragments. Ready wrappers are added before the lines and Waiting ones after them.
		var contentTfWrappers = new LinkedList<TextFragmentBase>();
		foreach (var tfw in classification.Done)
			contentTfWrappers.AddLast(tfw);

		var block = new ScopeBuilder(table);
		foreach (var tfw in classification.Ready)
			block.AddItem(tfw);

		FragmentCollection prevCollection = null;
		for (var lineIndex = 0; lineIndex < table.GetFragmentLines().Count; lineIndex++)
		{
			var fragments = table.GetFragmentLines()[lineIndex];
			var line = block.PushScope(lineIndex);
			AddTextToLine(fragments, line, contentTfWrappers, pageFeature, ref prevCollection);
			// When lines should merge, the current run is marked dirty and reset, so the next line
			// starts a new collection.
			if (prevCollection != null &&
				TextFragmentHelpers.ShouldMergeBlocks(table.GetFragmentLines(), pageFeature.GetItems(), lineIndex))
			{
				prevCollection.SetDirty(true);
				prevCollection = null;
			}
		}

		foreach (var tfw in classification.Waiting)
			block.AddDeferred(tfw);

		return block;
	}

	/// <summary>
	/// A content wrapper whose matched fragment is this very fragment is inserted before it and
	/// breaks the run. A new collection starts when there is none, the text style differs, the link
	/// presence changes, or the link text differs; otherwise the fragment joins the current run.
	/// The collection is passed by ref so runs can carry across lines.
	/// </summary>
	private static void AddTextToLine(List<TextFragment> fragments, TreeNode13 line,
		LinkedList<TextFragmentBase>? contentTfWrappers, IItemSource itemSource, ref FragmentCollection collection)
	{
		for (var i = 0; i < fragments.Count; i++)
		{
			var fragment = fragments[i];

			if (GetTableBasedOnLayoutCellFragmentContent(contentTfWrappers, fragment, out var foundNode))
			{
				line.AddChild(foundNode);
				collection = null;
			}

			var hasLink = TextFragmentHelpers.FindOverlappingItem(fragment, itemSource.GetItems(), out var link);
			if (collection == null
				|| !TextFragmentHelpers.SameTextStyle(collection.Style, (TextState)fragment.TextState)
				|| !collection.HasParent() && hasLink
				|| collection.HasParent() && (!hasLink || collection.Parent.GetText() != link.GetText()))
			{
				collection = hasLink
					? new FragmentCollection(link, (TextState)fragment.TextState)
					: new FragmentCollection((TextState)fragment.TextState);
				line.AddChild(collection);
			}

			collection.AddFragment(fragment);
			if (TextFragmentHelpers.IsGapAfterFragment(fragments, i))
				collection.FragmentIds.Add(collection.GetFragments().Count - 1);
		}

		// When the owning table reports this line as continuing a paragraph, the last fragment's
		// index is recorded too.
		if (line.context.Owner != null &&
			TextFragmentHelpers.IsContinuationOfParagraph(line.context.Owner.GetFragmentLines(), line.depth))
			collection.FragmentIds.Add(collection.GetFragments().Count - 1);
	}

	private static bool GetTableBasedOnLayoutCellFragmentContent(LinkedList<TextFragmentBase>? nodes, TextFragment fragment, out TextFragmentBase foundNode)
	{
		foundNode = null;
		if ((nodes == null) || (nodes.Count == 0))
			return false;

		var node = nodes.First;
		while (node != null)
		{
			var nextNode = node.Next;
			// Matching is by reference identity, and the found wrapper is removed so that it is
			// placed only once.
			if (object.ReferenceEquals(node.Value.GetFragment(), fragment))
			{
				foundNode = node.Value;
				nodes.Remove(node);
				return true;
			}

			node = nextNode;
		}

		return false;
	}

	private IEnumerable<Validator> TextFragmentWrappersToElements(LinkedList<TextFragmentBase> tfWrappers)
	{
		// No leftovers yields an empty result. Otherwise a copy is chained, so sorting does not
		// disturb the linked list.
		if (tfWrappers.Count == 0)
			return Array.Empty<Validator>();

		var structure = new List<List<TextFragmentBase>>();
		SortTfWrappersIntoLowerChainRows(new List<TextFragmentBase>(tfWrappers), structure);
		return LowerBoundingBoxesToCompoundRows(structure);
	}
}
