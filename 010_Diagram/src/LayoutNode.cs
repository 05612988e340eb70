/*
 * Computes a tree layout in two passes: Build wraps a shape and all its descendants in nodes and
 * measures them bottom-up, then Arrange walks down from the root and hands each shape a position.
 * Measure takes each node's own extent from the provider. For a parent, it sorts the children and
 * tries several ways of splitting them into groups laid side by side and stacked downward. It
 * keeps the split whose overall extent is closest to the provider's default ratio. Arrange depends
 * on the totals and groups stored by Measure, and nodes can only come from Build.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A node represents a shape in the layout tree, together with its collected measures during layout.
/// </summary>
internal sealed class LayoutNode
{
	private readonly LayoutNode3 m_shape;
	private readonly OrgChartLayout m_provider;
	private readonly List<LayoutNode> m_children = new List<LayoutNode>();
	/// <summary>
	/// Child groups chosen by Measure: each inner list is placed side by side on one row and the
	/// lists are stacked downward. This is null for a leaf, which tells Arrange to stop descending.
	/// </summary>
	private List<List<LayoutNode>> m_columns;
	
	private double m_shapeWidth, m_shapeHeight; // shape own bounds
	/// <summary>
	/// Extent of the whole subtree including spacing, filled by Measure and read both by the
	/// parent's measurement and by Arrange.
	/// </summary>
	private double m_totalWidth, m_totalHeight; // shape tree bounds
	
	private LayoutNode(LayoutNode3 shape, OrgChartLayout provider)
	{
		m_shape = shape;
		m_provider = provider;
	}
	
	///<summary>
	///Creates one node and recursively all of its descendants.
	///</summary>
	internal static LayoutNode Build(LayoutNode3 shape, OrgChartLayout provider) 
	{
		LayoutNode root = new LayoutNode(shape, provider);
		// Nodes in the order they are popped, so a parent always comes before every one of its
		// descendants.
		List<LayoutNode> children = new List<LayoutNode>();
		List<LayoutNode> stack = new List<LayoutNode>();
		stack.Add(root);
		
		while (stack.Count > 0) 
		{
			LayoutNode node = stack[stack.Count - 1];
			
			stack.RemoveAt(stack.Count - 1);
			children.Add(node);

			for (int i = 0; i < node.m_shape.Children.Count; i++) 
			{
				LayoutNode child = new LayoutNode(node.m_shape.Children[i], provider);
				node.m_children.Add(child);
				stack.Add(child);
			}
		}
		
		// Walking this list backwards measures every child before its parent, because Measure
		// needs the children's totals.
		for (int i = children.Count - 1; i >= 0; i--) 
		{
			children[i].Measure();
		}
		
		return root;
	}
	
	///<summary>
	///Traverses tree and arranges the shapes tree.
	///</summary>
	internal void Arrange(double x, double y)
	{
		List<LayoutNode> nodes = new List<LayoutNode>();
		List<double> currX = new List<double>();
		List<double> currY = new List<double>();
		
		nodes.Add(this);
		currX.Add(x);
		currY.Add(y);
		
		double hmargin = m_provider.GetShapeSpacing();
		
		while (nodes.Count > 0) 
		{
			// The three lists act as one stack of pending nodes with their top-left corners;
			// removing the last entry from each keeps them in step.
			int k = nodes.Count - 1;
			LayoutNode currNode = nodes[k];
			double x2 = currX[k];
			double y2 = currY[k];
			
			nodes.RemoveAt(k);
			currX.RemoveAt(k);
			currY.RemoveAt(k);

			// The point passed is x2 plus half the subtree width and y2 plus half the shape
			// height, the middle of the shape's slot when the slot's top-left is (x2, y2).
			currNode.m_provider.SetPosition(currNode.m_shape, x2 + currNode.m_totalWidth / 2, y2 + currNode.m_shapeHeight / 2);
			
			if (null == currNode.m_columns) continue;
			
			// Rows start one spacing below the shape, matching the height Measure added for it.
			double ycoord = y2 + currNode.m_shapeHeight + hmargin;
			
			for (int i = 0; i < currNode.m_columns.Count; i++) 
			{
				List<LayoutNode> column = currNode.m_columns[i];
				// Each row is centered in the subtree width; for example, a total width of 100 and
				// a row 60 wide start the row at x2 + 20.
				double xcoord = x2 + (currNode.m_totalWidth - Width(column, hmargin)) / 2;
				
				for (int j = 0; j < column.Count; j++) 
				{
					nodes.Add(column[j]);
					currX.Add(xcoord);
					currY.Add(ycoord);
					xcoord += column[j].m_totalWidth + hmargin;
				}
				
				ycoord += Height(column) + hmargin;
			}
		}
	}
	
	///<summary>
	///Measures the shape.
	///</summary>
	private void Measure() 
	{
		m_shapeWidth = m_provider.GetPrimaryExtent(m_shape);
		m_shapeHeight = m_provider.GetSecondaryExtent(m_shape);
		
		if (m_children.Count == 0) 
		{
			m_totalWidth = m_shapeWidth;
			m_totalHeight = m_shapeHeight;
			m_columns = null;
			return;
		}
		
		double hmargin = m_provider.GetShapeSpacing();
		
		// Sorts children ascending by subtree height, then by width, before they are grouped.
		CompareShape(m_children);
		
		System.Collections.Generic.List<System.Collections.Generic.List<LayoutNode>> best = null;
		double bestImbalance = double.MaxValue;
		
		// At most 12 group counts are tried; with 3 children, splits into 1, 2 and 3 groups are
		// compared.
		int count = System.Math.Min(m_children.Count, 12);

		for (int k = 1; k <= count; k++) 
		{
			List<List<LayoutNode>> test = PutInColumns(m_children, k, hmargin);

			double totalWidth = System.Math.Max(m_shapeWidth, Width(test, hmargin));
			double totalHeight = m_shapeHeight + hmargin + Height(test, hmargin);
			double imbalance = Imbalance(totalWidth, totalHeight, m_provider.GetDefaultRatio());
			
			// The first candidate is always taken, and the strict comparison keeps the smaller
			// group count on ties.
			if (null == best || imbalance < bestImbalance) 
			{
				bestImbalance = imbalance;
				best = test;
			}
		}
		
		m_columns = best;

		m_totalWidth = System.Math.Max(m_shapeWidth, Width(best, hmargin));
		m_totalHeight = m_shapeHeight + hmargin + Height(best, hmargin);
	}
	
	///<summary>
	///Seperates given shape list into requested number of rows of similar width.
	///</summary>
	private static List<List<LayoutNode>> PutInColumns(List<LayoutNode> shapes, int n, double minSpacing) 
	{
		List<LayoutNode> column;
		int currIdx, i;
		double currSize;

		double totalWidth = 0;

		for (i = 0; i < shapes.Count; i++) 
		{
			totalWidth += shapes[i].m_totalWidth + minSpacing;
		}
		
		double columnTargetWidth = totalWidth / n;
		
		List<List<LayoutNode>> columns = new List<List<LayoutNode>>();
		column = new List<LayoutNode>();
		double currColumnWidth = 0;
		
		for (currIdx = 0; currIdx < shapes.Count; currIdx++) 
		{
			// Each shape counts with one spacing, the same unit used for the total above.
			currSize = shapes[currIdx].m_totalWidth + minSpacing;
			
			// A new group opens once half of the next shape would pass the target, and only while
			// fewer than n groups exist, so the last group takes all remaining shapes and no group
			// is empty. Example: widths 10, 10, 10 with spacing 2 and n = 2 give a target of 18.
			// The second shape gives 12 + 6 = 18, which is not over, and the third gives 24 + 6 =
			// 30, so the groups hold two shapes and one.
			if (column.Count > 0 && currColumnWidth + currSize / 2 > columnTargetWidth && columns.Count + 1 < n) 
			{
				columns.Add(column);
				column = new List<LayoutNode>();
				currColumnWidth = 0;
			}
			
			column.Add(shapes[currIdx]);
			currColumnWidth += currSize;
		}
		
		columns.Add(column);
		return columns;
	}
	
	///<summary>
	///Compares both given shapes whether first is greater.
	///</summary>
	private static bool CompareShape(LayoutNode n1, LayoutNode n2) 
	{
		if (n1.m_totalHeight != n2.m_totalHeight)
			return n1.m_totalHeight > n2.m_totalHeight;
		return n1.m_totalWidth > n2.m_totalWidth;
	}

	///<summary>
	///Orders given shape list by size.
	///</summary>
	private static void CompareShape(List<LayoutNode> shapes) 
	{
		for (int i = 1; i < shapes.Count; i++) 
		{
			LayoutNode shape = shapes[i];
			int j;

			// Shifts elements right while the earlier one is taller, or equally tall and wider,
			// giving a stable ascending insertion sort.
			for (j = i - 1; j >= 0 && CompareShape(shapes[j], shape); j--)
			{
				shapes[j + 1] = shapes[j];
			}

			shapes[j + 1] = shape;
		}
	}
	
	///<summary>
	///Computes the width of a row including the spacing between its nodes.
	///</summary>
	private static double Width(List<LayoutNode> row, double minSpacing) 
	{
		double width = 0;

		for (int i = 0; i < row.Count; i++) 
		{
		    width += row[i].m_totalWidth;
		}

		// Spacing counts only between neighbours, one fewer than the node count.
		return width + (row.Count - 1) * minSpacing;
	}
	
	private static double Height(List<LayoutNode> column) 
	{
		double max = 0;

		for (int i = 0; i < column.Count; i++) 
		{
			max = System.Math.Max(max, column[i].m_totalHeight);
		}

		return max;
	}
	
	private static double Width(List<List<LayoutNode>> columns, double minSpacing) 
	{
		double max = 0;

		for (int i = 0; i < columns.Count; i++) 
		{
			max = System.Math.Max(max, Width(columns[i], minSpacing));
		}

		return max;
	}
	
	private static double Height(List<List<LayoutNode>> columns, double minSpacing) 
	{
		double sum = 0;

		for (int i = 0; i < columns.Count; i++) 
		{
			sum += Height(columns[i]);
		}

		// Rows are stacked, so their heights add up with one spacing between consecutive rows.
		return sum + (columns.Count - 1) * minSpacing;
	}

	///<summary>
	///Computes how far the width/height relation is from the given aspect ratio.
	///</summary>
	private static double Imbalance(double width, double height, double aspect) {
		// Non-positive inputs get the largest value, so such a candidate loses to any valid one.
		if (width <= 0.0 || height <= 0.0 || aspect <= 0.0)
			return double.MaxValue;
		
		// The result is at least 1 and grows with distance from the target ratio in either
		// direction; width 200, height 100 and aspect 1 give 2, and so do width 50 and height 100.
		double hwratio = width / height;

		if (hwratio > aspect) 
		    return hwratio / aspect;

		return aspect / hwratio;
	}
}
