/*
 * Turns positioned elements into nested containers on the current page: a block per element, rows
 * and cells inside it, and leaf content passed to the next matcher. VisitElement starts the
 * recursion. LayoutElement sends elements with children to LayoutChildren, which picks a
 * regular-grid, stacked or side-by-side arrangement, and sends leaves to LayoutLeaf. Each Push
 * adds a container to the current page, saves that page on the containers stack and makes the
 * container current, so pushes and pops must pair.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class LayoutVisitor : ItemMatcher
{
	/// <summary>
	/// Kind of container last pushed or popped; LayoutLeaf opens its own containers unless this is
	/// Cell. Pops set a fixed level rather than the one saved, so after a nested block is popped
	/// this reads None until the next push or pop.
	/// </summary>
	private LayoutLevel currentLevel;

	/// <summary>
	/// Parent pages saved by the Push methods, restored in reverse order by the Pop methods.
	/// </summary>
	private readonly Stack<SceneNode> containers = new Stack<SceneNode>();

	internal LayoutVisitor(ItemMatcher next, PageState2 pageState) : base(next, pageState)
	{
	}

	/// <summary>
	/// Without an explicit next matcher, leaf content falls through to a ParagraphLayoutHandler.
	/// </summary>
	internal LayoutVisitor(PageState2 pageState) : base(new ParagraphLayoutHandler(pageState), pageState)
	{
	}

	internal override bool VisitElement(PathNode2 node)
	{
		PositionedElement3 element = null;
		bool result = false;
		PositionedElement3 positioned = node as PositionedElement3;
		element = positioned;
		// Reset on each visit, so a leaf reached straight from here gets its own block, row and
		// cell.
		this.currentLevel = LayoutLevel.None;
		if (element != null)
		{
			result = this.LayoutElement(element);
		}
		// Non-positioned nodes and failed layouts go to the next matcher; after a successful
		// layout, the nodes that follow are processed.
		if (!result)
		{
			result = base.VisitElement(node);
		}
		else if (node.GetNext() != null)
		{
			ItemMatcher.ProcessFollowing(node, base.DocumentState);
		}
		return result;
	}

	private bool LayoutElement(PositionedElement3 element)
	{
		element.PruneEmptyGroups();
		bool result;
		if (element.GetOwner().ChildCount() != 0)
		{
			result = this.LayoutChildren(element);
		}
		else
		{
			result = this.LayoutLeaf(element);
		}
		return result;
	}

	internal bool LayoutChildren(PositionedElement3 element)
	{
		bool result = true;
		// One block is pushed for the whole element. ChildCount must be at least 1, because the
		// side-by-side branch reads child 0.
		this.PushBlock(LayoutVisitor.GetAlignment(element), LayoutVisitor.GetLeftIndent(element), this.GetTopOffset(element));
		if (LayoutVisitor.IsRegularGrid(element))
		{
			result = this.LayoutGrid(element);
		}
		else if (element.GetOwner().IsFixed())
		{
			for (int i = 0; i < element.GetOwner().ChildCount(); i++)
			{
				this.PushRow(element.GetOwner()[i].Bounds().Height);
				this.PushCell(element.GetOwner()[i].Bounds().Width, element.GetOwner()[i].IsVisible());
				// Each child's layout is laid out recursively, so a child that has children opens
				// a nested block inside this cell.
				result &= this.LayoutElement((PositionedElement3)((object)element.GetOwner()[i].Layout()));
				this.PopCell();
				this.PopRow();
				if (!result)
				{
					break;
				}
			}
		}
		else
		{
			// Otherwise the children sit side by side in one row whose height is the first
			// child's.
			this.PushRow(element.GetOwner()[0].Bounds().Height);
			for (int j = 0; j < element.GetOwner().ChildCount(); j++)
			{
				this.PushCell(element.GetOwner()[j].Bounds().Width, element.GetOwner()[j].IsVisible());
				result &= this.LayoutElement((PositionedElement3)((object)element.GetOwner()[j].Layout()));
				this.PopCell();
				if (!result)
				{
					break;
				}
			}
			this.PopRow();
		}
		this.PopBlock();
		return result;
	}

	private bool LayoutGrid(PositionedElement3 element)
	{
		bool result = true;
		if (element.GetOwner().IsFixed())
		{
			result = this.LayoutFixedGrid(element, result);
		}
		else
		{
			result = this.LayoutFlowGrid(element, result);
		}
		return result;
	}

	/// <summary>
	/// Each child is a row and each grandchild a cell; a child with no children becomes a single
	/// cell itself. The &amp;= keeps a failure, and both loops break on it.
	/// </summary>
	private bool LayoutFixedGrid(PositionedElement3 element, bool result)
	{
		RectangleF bounds = default(RectangleF);
		for (int i = 0; i < element.GetOwner().ChildCount(); i++)
		{
			this.PushRow(element.GetOwner()[i].Bounds().Height);
			if (element.GetOwner()[i].ChildCount() != 0)
			{
				for (int j = 0; j < element.GetOwner()[i].ChildCount(); j++)
				{
					bounds = element.GetOwner()[i][j].Bounds();
					this.PushCell(bounds.Width, element.GetOwner()[i][j].IsVisible());
					result &= this.LayoutLeaf((PositionedElement3)((object)element.GetOwner()[i][j].Layout()));
					this.PopCell();
					if (!result)
					{
						break;
					}
				}
			}
			else
			{
				bounds = element.GetOwner()[i].Bounds();
				this.PushCell(bounds.Width, element.GetOwner()[i].IsVisible());
				result &= this.LayoutLeaf((PositionedElement3)((object)element.GetOwner()[i].Layout()));
				this.PopCell();
			}
			this.PopRow();
			if (!result)
			{
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Children are columns and grandchildren are their rows, so cells are emitted row by row
	/// across the columns. The row count comes from the first column, and a column with fewer rows
	/// supplies itself as the cell: with columns of 3, 3 and 2 rows, row 2 of the third column uses
	/// the column node.
	/// </summary>
	private bool LayoutFlowGrid(PositionedElement3 element, bool result)
	{
		RectangleF bounds = default(RectangleF);
		int column;
		float indent;
		if (element.GetOwner()[0].ChildCount() != 0)
		{
			for (int i = 0; i < element.GetOwner()[0].ChildCount(); i++)
			{
				this.PushRow(element.GetOwner()[0][i].Bounds().Height);
				for (column = 0; column < element.GetOwner().ChildCount(); column++)
				{
					if (i < element.GetOwner()[column].ChildCount())
					{
						bounds = element.GetOwner()[column][i].Bounds();
						this.PushCell(bounds.Width, element.GetOwner()[column][i].IsVisible());
						result &= this.LayoutLeaf((PositionedElement3)((object)element.GetOwner()[column][i].Layout()));
					}
					else
					{
						bounds = element.GetOwner()[column].Bounds();
						this.PushCell(bounds.Width, element.GetOwner()[column].IsVisible());
						result &= this.LayoutLeaf((PositionedElement3)((object)element.GetOwner()[column].Layout()));
					}
					this.PopCell();
					if (!result)
					{
						break;
					}
				}
				this.PopRow();
				if (!result)
				{
					break;
				}
			}
		}
		else
		{
			// When the first column has no children, the element becomes a single row of column
			// cells at the owner's height.
			bounds = element.GetOwner().Bounds();
			this.PushRow(bounds.Height);
			float overlap = 0f;
			for (column = 0; column < element.GetOwner().ChildCount(); column++)
			{
				if (column == 0)
				{
					// Before the first column, a spacer cell holding a placeholder covers the gap
					// between this element's left edge and the next positioned node's left edge,
					// or the page's left margin if there is none. The spacer is added only when
					// the gap exceeds 1.
					PathNode2 previous = element.GetNext();
					while (previous != null)
					{
						if (previous is PositionedElement3)
						{
							break;
						}
						previous = previous.GetNext();
					}
					float previousLeft;
					if (previous == null)
					{
						previousLeft = (float)base.DocumentState.GetPageList().GetResource()[StyleKey.LeftMargin];
					}
					else
					{
						bounds = previous.GetBounds2();
						previousLeft = bounds.Left;
					}
					float referenceLeft = previousLeft;
					bounds = element.GetBounds2();
					float elementLeft = bounds.Left;
					indent = elementLeft - referenceLeft;
					if (indent > 1f)
					{
						this.PushCell(indent, true);
						base.DocumentState.GetPage().AddChild(ItemMatcher.CreatePlaceholder());
						this.PopCell();
					}
				}
				LayoutNode11 cell = element.GetOwner()[column];
				bounds = cell.Bounds();
				float width = bounds.Width;
				// An unmarked cell widens by an overlap of 4, or by the next marked cell's width
				// minus 1 when that width exceeds 4. A marked cell then gives the overlap back, or
				// shrinks to 1 if it is narrower than the overlap. Example: 50 then marked 10
				// gives 59 and 1; 50 then marked 3 gives 54 and 1. A leading marked cell keeps its
				// width, since overlap starts at 0.
				if (cell.IsMarked())
				{
					if (overlap > width)
					{
						width = 1f;
					}
					else
					{
						width -= overlap;
					}
				}
				else
				{
					overlap = 4f;
					if (column + 1 != element.GetOwner().ChildCount())
					{
						LayoutNode11 nextCell = element.GetOwner()[column + 1];
						if (nextCell.IsMarked())
						{
							bounds = nextCell.Bounds();
							if (bounds.Width > overlap)
							{
								bounds = nextCell.Bounds();
								overlap = bounds.Width - 1f;
							}
						}
					}
					width += overlap;
				}
				this.PushCell(width, cell.IsVisible());
				result &= this.LayoutLeaf((PositionedElement3)((object)cell.Layout()));
				this.PopCell();
				if (!result)
				{
					break;
				}
			}
			this.PopRow();
		}
		return result;
	}

	private bool LayoutLeaf(PositionedElement3 element)
	{
		RectangleF bounds = default(RectangleF);
		bool result = false;
		// Inside a grid cell the caller's containers are reused; anywhere else the leaf gets its
		// own block, row and cell sized from its owner's bounds.
		bool needsContainers = this.currentLevel != LayoutLevel.Cell;
		// Only owners without children are accepted here.
		if (element.GetOwner().ChildCount() != 0)
		{
			throw new ArgumentException(StringDecoder2.GetString(1580670703));
		}
		if (needsContainers)
		{
			this.PushBlock(LayoutVisitor.GetAlignment(element), LayoutVisitor.GetLeftIndent(element), this.GetTopOffset(element));
			bounds = element.GetOwner().Bounds();
			this.PushRow(bounds.Height);
			bounds = element.GetOwner().Bounds();
			this.PushCell(bounds.Width, element.GetOwner().IsVisible());
		}
		if (element.CountElements() != 0)
		{
			// When the first item is a LayoutRow, each cursor not yet in visited is passed to the
			// next matcher. If that fails, a copy of the whole row is built, linked to this
			// element and visited instead, and the row's nodes are added to visited so later
			// cursors found there are skipped. result keeps only the last visit's outcome.
			LayoutRow row = element[0][0] as LayoutRow;
			if (row != null)
			{
				if (!row.IsEmptyGroup())
				{
					SortedItems visited = new SortedItems();
					foreach (GridCursor cursor in row)
					{
						if (!visited.Contains(cursor))
						{
							result = base.VisitElement(cursor.GetCurrent());
							if (!result)
							{
								TextLineLayout3 line = GroupingPass.BuildTreeCopy(row);
								GroupingPass.CollectNodes(row, visited);
								line.SetNext(element);
								result = base.VisitElement(line);
							}
							visited.Append(cursor);
						}
					}
				}
				else
				{
					// An empty row yields one placeholder in the current container and counts as
					// success.
					base.DocumentState.GetPage().AddChild(ItemMatcher.CreatePlaceholder());
					result = true;
				}
			}
			else
			{
				// Other content visits every cursor in order, and the result is that of the last
				// visit.
				foreach (GridCursor cursor2 in element)
				{
					result = base.VisitElement(cursor2.GetCurrent());
				}
			}
		}
		else
		{
			// An element with no items succeeds without adding anything.
			result = true;
		}
		if (needsContainers)
		{
			this.PopCell();
			this.PopRow();
			this.PopBlock();
		}
		return result;
	}

	private float GetTopOffset(PositionedElement3 element)
	{
		float result = 0f;
		// An offset is computed only when the next node is not positioned, the cached top equals
		// the current top and a next node exists. It is the Y the next node aligns to from the
		// element's top-left, minus the font size; otherwise it is 0.
		if (!(element.GetNext() is PositionedElement3))
		{
			RectangleF bounds = element.GetCachedBounds();
			float top = bounds.Top;
			bounds = element.GetBounds2();
			if (top - bounds.Top == 0f)
			{
				if (element.GetNext() != null)
				{
					PathNode2 next = element.GetNext();
					bounds = element.GetBounds2();
					float left = bounds.Left;
					bounds = element.GetBounds2();
					result = next.GetAlignedPoint(new PointF(left, bounds.Top), base.DocumentState.GetSpacing()).Y - base.DocumentState.GetFontSize();
				}
			}
		}
		return result;
	}

	private void PushBlock(Alignment3 alignment, float leftIndent, float topOffset)
	{
		BlockContainer block = new BlockContainer();
		block.GetResource().SetValue(StyleKey.HorizontalAlignment, alignment);
		// A non-positive indent and a top offset of 1 or less leave those margins unset.
		if (leftIndent > 0f)
		{
			block.GetResource().SetValue(StyleKey.LeftMargin, leftIndent);
		}
		if (topOffset > 1f)
		{
			block.GetResource().SetValue(StyleKey.TopMargin, topOffset);
		}
		base.DocumentState.GetPage().AddChild(block);
		this.containers.Push(base.DocumentState.GetPage());
		base.DocumentState.SetPage(block);
		this.currentLevel = LayoutLevel.Block;
	}

	private void PopBlock()
	{
		base.DocumentState.SetPage(this.containers.Pop());
		this.currentLevel = LayoutLevel.None;
	}

	private void PushRow(float height)
	{
		float pageHeight = base.DocumentState.GetPageList().GetPageSize().Height;
		// Row height is capped at the page height, as cell width is capped at the page width
		// below.
		ScaledGroup row = new ScaledGroup(GeometryUtils.Min(height, pageHeight));
		base.DocumentState.GetPage().AddChild(row);
		this.containers.Push(base.DocumentState.GetPage());
		base.DocumentState.SetPage(row);
		this.currentLevel = LayoutLevel.Row;
	}

	private void PopRow()
	{
		base.DocumentState.SetPage(this.containers.Pop());
		this.currentLevel = LayoutLevel.Block;
	}

	private void PushCell(float cellWidth, bool visible)
	{
		float pageWidth = base.DocumentState.GetPageList().GetPageSize().Width;
		float width = GeometryUtils.Min(cellWidth, pageWidth);
		ScaledVisualGroup cell = visible ? new ScaledVisualGroup(width, true) : new ScaledVisualGroup(width, false);
		base.DocumentState.GetPage().AddChild(cell);
		this.containers.Push(base.DocumentState.GetPage());
		base.DocumentState.SetPage(cell);
		this.currentLevel = LayoutLevel.Cell;
	}

	private void PopCell()
	{
		base.DocumentState.SetPage(this.containers.Pop());
		this.currentLevel = LayoutLevel.Row;
	}

	/// <summary>
	/// A grid is regular when every child that has children has as many as the first child. Their
	/// inner boundaries must also match the first child's within LineSegment6.AreClose: right-edge
	/// X for fixed owners, bottom-edge Y otherwise. Children with no children pass, but if the
	/// first child has none, any later child with children fails. No grandchild may have children.
	/// Example: a first row of 3 cells records 2 boundaries that every later 3-cell row must match.
	/// </summary>
	private static bool IsRegularGrid(PositionedElement3 element)
	{
		bool result = true;
		int firstCount = -1;
		List<float> edges = new List<float>();
		for (int i = 0; i < element.GetOwner().ChildCount(); i++)
		{
			if (firstCount == -1)
			{
				firstCount = element.GetOwner()[i].ChildCount();
				for (int j = 0; j < element.GetOwner()[i].ChildCount() - 1; j++)
				{
					edges.Add(element.GetOwner().IsFixed() ? element.GetOwner()[i][j].Right().GetStart().X : element.GetOwner()[i][j].Bottom().GetStart().Y);
				}
			}
			else
			{
				if (element.GetOwner()[i].ChildCount() != 0 && firstCount != element.GetOwner()[i].ChildCount())
				{
					result = false;
					break;
				}
				int k = 0;
				while (k < element.GetOwner()[i].ChildCount() - 1)
				{
					if (!LineSegment6.AreClose((double)(element.GetOwner().IsFixed() ? element.GetOwner()[i][k].Right().GetStart().X : element.GetOwner()[i][k].Bottom().GetStart().Y), (double)edges[k]))
					{
						result = false;
						break;
					}
					k++;
				}
			}
		}
		if (result)
		{
			for (int l = 0; l < element.GetOwner().ChildCount(); l++)
			{
				for (int m = 0; m < element.GetOwner()[l].ChildCount(); m++)
				{
					if (element.GetOwner()[l][m].ChildCount() != 0)
					{
						result = false;
						break;
					}
				}
			}
		}
		return result;
	}

	private static Alignment3 GetAlignment(PositionedElement3 element)
	{
		// Stays Center unless there is a next node with non-empty bounds. Otherwise the smallest
		// of the left-edge, right-edge and centre distances picks Left, Right or Center. Example:
		// cached 10–110 against next 12–200 gives 2, 90 and 46, so Left.
		Alignment3 result = Alignment3.Center;
		if (element.GetNext() != null)
		{
			RectangleF nextBounds = element.GetNext().GetBounds2();
			if (!nextBounds.IsEmpty)
			{
				List<double> distances = new List<double>(3);
				distances.Add((double)Math.Abs(element.GetCachedBounds().Left - nextBounds.Left));
				distances.Add((double)Math.Abs(element.GetCachedBounds().Right - nextBounds.Right));
				distances.Add((double)Math.Abs(GeometryUtils.Center(element.GetCachedBounds()).X - GeometryUtils.Center(element.GetNext().GetBounds2()).X));
				int closest;
				StatisticsHelper.Minimum(distances, out closest);
				switch (closest)
				{
				case 0:
					result = Alignment3.Left;
					break;
				case 1:
					result = Alignment3.Right;
					break;
				case 2:
					result = Alignment3.Center;
					break;
				default:
					throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580710985), StringDecoder2.GetString(1580669208));
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Current left minus cached left; a negative value sets no left margin in PushBlock.
	/// </summary>
	private static float GetLeftIndent(PositionedElement3 element)
	{
		RectangleF bounds = element.GetBounds2();
		RectangleF cachedBounds = element.GetCachedBounds();
		return bounds.Left - cachedBounds.Left;
	}
}
