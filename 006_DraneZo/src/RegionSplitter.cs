/*
 * Splits a 2-D byte image, whose cells equal to 1 count as ink, into a tree of rectangles.
 * BuildTree turns the image into two prefix-sum tables, and Partition then works through a growing
 * list of rectangles in order, starting with the whole image. For each rectangle,
 * ComputeProjections counts ink per row and per column, and FindLargestGaps finds the widest blank
 * run in each count. SplitRectangle and AddChildren then cut through the middle of a run that
 * passes its threshold. The finished tree is left in rootNode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Recursive cut of a binary image: each rectangle splits at its widest interior blank gap, and
/// nodes are indexed in creation order, each pair of children taking the next two indices.
/// </summary>
internal sealed class RegionSplitter
{
	/// <summary>
	/// A node holds one rectangle; left and right are set only when AddChildren splits it. Left
	/// takes the top or left part and right takes the bottom or right part.
	/// </summary>
	internal sealed class Node
	{
		internal Rectangle bounds;

		internal Node parent;

		internal Node left;

		internal Node right;

		internal Node(Node parent, Rectangle r)
		{
			this.parent = parent;
			this.bounds = r;
		}
	}

	internal RegionSplitter.Node rootNode;

	private int thresholdA = 1;

	private int thresholdB = 1;

	/// <summary>
	/// Both gap thresholds are strict, so with the default of 1 a blank run must be at least 2
	/// cells wide to cause a cut.
	/// </summary>
	private int horizontalGapThreshold = 1;

	private int verticalGapThreshold = 1;

	/// <summary>
	/// Keyed by each rectangle's index in the seed list, so AddChildren can find the node of the
	/// rectangle being split.
	/// </summary>
	private readonly Dictionary<int, RegionSplitter.Node> nodes = new Dictionary<int, RegionSplitter.Node>();

	/// <summary>
	/// Both tables have the image's shape. totalSumOfColumns[i, j] counts ink in imageData[i,
	/// 0..j], and totalSumOfRows[i, j] counts ink in imageData[0..i, j]. Only a byte of exactly 1
	/// counts as ink. For example, imageData[i, *] = 1, 0, 1 gives totalSumOfColumns[i, *] = 1, 1,
	/// 2.
	/// </summary>
	private static void ComputeRunningSums(byte[,] imageData, out int[,] totalSumOfRows, out int[,] totalSumOfColumns)
	{
		totalSumOfColumns = new int[imageData.GetLength(0), imageData.GetLength(1)];
		for (int i = 0; i < totalSumOfColumns.GetLength(0); i++)
		{
			int num = 0;
			for (int j = 0; j < totalSumOfColumns.GetLength(1); j++)
			{
				bool flag = imageData[i, j] == 1;
				if (flag)
				{
					num++;
				}
				totalSumOfColumns[i, j] = num;
			}
		}
		totalSumOfRows = new int[imageData.GetLength(0), imageData.GetLength(1)];
		for (int k = 0; k < totalSumOfRows.GetLength(1); k++)
		{
			int num2 = 0;
			for (int l = 0; l < totalSumOfRows.GetLength(0); l++)
			{
				bool flag2 = imageData[l, k] == 1;
				if (flag2)
				{
					num2++;
				}
				totalSumOfRows[l, k] = num2;
			}
		}
	}

	/// <summary>
	/// X spans the first image dimension and Y the second. sumRow holds the ink at each Y from Top
	/// to Bottom − 1, summed over X from Left to Right − 1, and sumCol holds the ink at each X
	/// summed over that same Y range. Each entry is one prefix-sum difference, with the value
	/// before index 0 taken as 0.
	/// </summary>
	private static void ComputeProjections(out int[] sumRow, out int[] sumCol, Rectangle rectangle, int[,] sumsOfRows, int[,] sumsOfColumns)
	{
		sumRow = new int[rectangle.Bottom - rectangle.Top];
		for (int i = rectangle.Top; i < rectangle.Bottom; i++)
		{
			int num = 0;
			bool flag = rectangle.Left - 1 >= 0;
			if (flag)
			{
				num = sumsOfRows[rectangle.Left - 1, i];
			}
			sumRow[i - rectangle.Top] = sumsOfRows[rectangle.Right - 1, i] - num;
		}
		sumCol = new int[rectangle.Right - rectangle.Left];
		for (int j = rectangle.Left; j < rectangle.Right; j++)
		{
			int num2 = 0;
			bool flag2 = rectangle.Top - 1 >= 0;
			if (flag2)
			{
				num2 = sumsOfColumns[j, rectangle.Top - 1];
			}
			sumCol[j - rectangle.Left] = sumsOfColumns[j, rectangle.Bottom - 1] - num2;
		}
	}

	/// <summary>
	/// A blank run starts where a nonzero entry is followed by a zero and ends at the next nonzero
	/// entry, so blanks touching either end never count. A run replaces the best only if strictly
	/// wider, and its index is the midpoint relative to the projection's start. For example, sumRow
	/// = 3, 0, 0, 0, 2 gives a run from 1 to 4, width 3, index 2. If no run is found, both outputs
	/// stay −1.
	/// </summary>
	private static void FindLargestGaps(out int vertIdxtLargestSpace, out int vertLargestSpace, out int horzIdxtLargestSpace, out int horzLargestSpace, int[] sumRow, int[] sumCol)
	{
		int num = -1;
		int num2 = -1;
		int num3 = -1;
		int num4 = -1;
		int num5 = -1;
		int num6 = -1;
		for (int i = 1; i < sumRow.GetLength(0); i++)
		{
			bool flag = num5 >= 0;
			if (flag)
			{
				bool flag2 = sumRow[i - 1] <= 0 && sumRow[i] > 0;
				if (flag2)
				{
					num6 = i;
				}
			}
			bool flag3 = sumRow[i - 1] > 0 && sumRow[i] <= 0;
			if (flag3)
			{
				num5 = i;
			}
			bool flag4 = num5 <= 0 || num6 <= 0 || num6 - num5 <= num;
			if (!flag4)
			{
				num = num6 - num5;
				num3 = (num6 + num5) / 2;
				num5 = -1;
				num6 = -1;
			}
		}
		num5 = -1;
		num6 = -1;
		for (int j = 1; j < sumCol.GetLength(0); j++)
		{
			bool flag5 = num5 >= 0;
			if (flag5)
			{
				bool flag6 = sumCol[j - 1] <= 0 && sumCol[j] > 0;
				if (flag6)
				{
					num6 = j;
				}
			}
			bool flag7 = sumCol[j - 1] > 0 && sumCol[j] <= 0;
			if (flag7)
			{
				num5 = j;
			}
			bool flag8 = num5 <= 0 || num6 <= 0 || num6 - num5 <= num2;
			if (!flag8)
			{
				num2 = num6 - num5;
				num4 = (num6 + num5) / 2;
				num5 = -1;
				num6 = -1;
			}
		}
		vertIdxtLargestSpace = num3;
		vertLargestSpace = num;
		horzIdxtLargestSpace = num4;
		horzLargestSpace = num2;
	}

	/// <summary>
	/// Type 0 cuts across Y (top part, then bottom part) and type 1 cuts across X (left part, then
	/// right part). The point itself falls in the second part, and any other type leaves both refs
	/// unchanged.
	/// </summary>
	private static void SplitRectangle(ref Rectangle partitionVert, ref Rectangle partitionHorz, Rectangle rectangle, int partitionType, int partitionPoint)
	{
		bool flag = partitionType == 1;
		if (flag)
		{
			partitionVert = Rectangle.FromLTRB(rectangle.Left, rectangle.Top, partitionPoint, rectangle.Bottom);
			partitionHorz = Rectangle.FromLTRB(partitionPoint, rectangle.Top, rectangle.Right, rectangle.Bottom);
		}
		bool flag2 = partitionType == 0;
		if (flag2)
		{
			partitionVert = Rectangle.FromLTRB(rectangle.Left, rectangle.Top, rectangle.Right, partitionPoint);
			partitionHorz = Rectangle.FromLTRB(rectangle.Left, partitionPoint, rectangle.Right, rectangle.Bottom);
		}
	}

	private void AddChildren(int index, List<Rectangle> rectangles, Rectangle partitionVert, Rectangle partitionHorz)
	{
		// Children take the next two indices after the existing entries, so the list grows by two;
		// padding rectangles have negative edges and Partition skips them.
		int num = rectangles.Count;
		int num2 = num + 1;
		while (num2 + 1 > rectangles.Count)
		{
			rectangles.Add(Rectangle.FromLTRB(-1, -1, -1, -1));
		}
		rectangles[num] = partitionVert;
		rectangles[num2] = partitionHorz;
		RegionSplitter.Node node = this.nodes[index];
		node.left = new RegionSplitter.Node(node, partitionVert);
		this.nodes[num] = node.left;
		node.right = new RegionSplitter.Node(node, partitionHorz);
		this.nodes[num2] = node.right;
	}

	private void Partition(List<Rectangle> initialRectangles, List<Rectangle> seedRectangles, int[,] sumOfRows, int[,] totalSumOfColumns, int firstThreshold, int secondThreshold, int horizontalThreshold, int verticalThreshold)
	{
		this.nodes.Clear();
		Rectangle rectangle = new Rectangle(0, 0, totalSumOfColumns.GetLength(0), totalSumOfColumns.GetLength(1));
		seedRectangles.Add(rectangle);
		this.rootNode = new RegionSplitter.Node(null, rectangle);
		this.nodes[0] = this.rootNode;
		int num = 0;
		Rectangle rectangle2 = seedRectangles[0];
		// Caps the list at 10000 times the largest table dimension, so the loop ends even if
		// rectangles keep dividing.
		int num2 = Math.Max(sumOfRows.GetLength(0) * 10000, sumOfRows.GetLength(1) * 10000);
		num2 = Math.Max(num2, Math.Max(totalSumOfColumns.GetLength(0) * 10000, totalSumOfColumns.GetLength(1) * 10000));
		// Children are appended while the list is walked in order, so the tree grows breadth-first
		// and nodes[num] is the node for seedRectangles[num].
		while (num < seedRectangles.Count && seedRectangles.Count < num2)
		{
			bool flag = seedRectangles[num].Left >= 0;
			if (flag)
			{
				bool flag2 = seedRectangles[num].Top >= 0;
				if (flag2)
				{
					bool flag3 = seedRectangles[num].Right >= 0;
					if (flag3)
					{
						bool flag4 = seedRectangles[num].Bottom >= 0;
						if (flag4)
						{
							int[] array;
							int[] array2;
							RegionSplitter.ComputeProjections(out array, out array2, rectangle2, sumOfRows, totalSumOfColumns);
							int left = rectangle2.Left;
							int top = rectangle2.Top;
							int vertIdxtLargestSpace;
							int num3;
							int horzIdxtLargestSpace;
							int num4;
							RegionSplitter.FindLargestGaps(out vertIdxtLargestSpace, out num3, out horzIdxtLargestSpace, out num4, array, array2);
							// The wider run decides, with ties going to the Y run. It cuts if it
							// is above its threshold; otherwise the other run cuts if it is above
							// its own. For example, with thresholds of 1, a Y run of width 3
							// against an X run of width 2 cuts at Top plus the Y run's midpoint.
							bool flag5 = num3 >= num4 && num3 > verticalThreshold;
							Rectangle rectangle3;
							Rectangle rectangle4;
							if (flag5)
							{
								rectangle3 = Rectangle.Empty;
								rectangle4 = Rectangle.Empty;
								RegionSplitter.SplitRectangle(ref rectangle3, ref rectangle4, rectangle2, 0, top + vertIdxtLargestSpace);
								this.AddChildren(num, seedRectangles, rectangle3, rectangle4);
							}
							else
							{
								bool flag6 = num3 >= num4 && num3 <= verticalThreshold && num4 > horizontalThreshold;
								Rectangle rectangle5;
								Rectangle rectangle6;
								if (flag6)
								{
									rectangle5 = Rectangle.Empty;
									rectangle6 = Rectangle.Empty;
									RegionSplitter.SplitRectangle(ref rectangle5, ref rectangle6, rectangle2, 1, left + horzIdxtLargestSpace);
									this.AddChildren(num, seedRectangles, rectangle5, rectangle6);
								}
								else
								{
									bool flag7 = num4 > num3 && num4 > horizontalThreshold;
									Rectangle rectangle7;
									Rectangle rectangle8;
									if (flag7)
									{
										rectangle7 = Rectangle.Empty;
										rectangle8 = Rectangle.Empty;
										RegionSplitter.SplitRectangle(ref rectangle7, ref rectangle8, rectangle2, 1, left + horzIdxtLargestSpace);
										this.AddChildren(num, seedRectangles, rectangle7, rectangle8);
									}
									else
									{
										bool flag8 = num4 > num3 && num4 <= horizontalThreshold && num3 > verticalThreshold;
										Rectangle rectangle9;
										Rectangle rectangle10;
										if (flag8)
										{
											rectangle9 = Rectangle.Empty;
											rectangle10 = Rectangle.Empty;
											RegionSplitter.SplitRectangle(ref rectangle9, ref rectangle10, rectangle2, 0, top + vertIdxtLargestSpace);
											this.AddChildren(num, seedRectangles, rectangle9, rectangle10);
										}
										else
										{
											// Neither run cleared its threshold, so the rectangle
											// is recorded as a leaf and gets no children.
											initialRectangles.Add(Rectangle.FromLTRB(rectangle2.Left, rectangle2.Top, rectangle2.Right, rectangle2.Bottom));
										}
									}
								}
							}
						}
					}
				}
			}
			num++;
			bool flag9 = num < seedRectangles.Count;
			if (flag9)
			{
				rectangle2 = seedRectangles[num];
			}
		}
	}

	/// <summary>
	/// Each call rebuilds the tree from scratch, using the instance's threshold fields; the result
	/// is read through rootNode.
	/// </summary>
	internal void BuildTree(byte[,] imageData)
	{
		int[,] array;
		int[,] array2;
		RegionSplitter.ComputeRunningSums(imageData, out array, out array2);
		List<Rectangle> initialRectangles = new List<Rectangle>();
		List<Rectangle> list = new List<Rectangle>();
		this.Partition(initialRectangles, list, array, array2, this.thresholdA, this.thresholdB, this.horizontalGapThreshold, this.verticalGapThreshold);
	}
}
