/*
 * Presents several path lists as one continuous index space. The constructor records each child's
 * length and starting offset, FindChildIndex maps a global index to a child, and each per-index
 * method forwards to that child with the offset subtracted. Range reads walk across consecutive
 * children, and the bounds and path getters combine all children. An index that maps to no child
 * yields an empty or default value, and the setters then do nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

internal sealed class CompositeGeometry : IGraphicsPathList
{
	internal int TotalLength;

	internal IGraphicsPathList[] Children;

	internal int[] ChildLengths;

	internal int[] ChildOffsets;

	public CompositeGeometry(IList<IGraphicsPathList> parts)
	{
		int count = parts.Count;
		Children = new IGraphicsPathList[count];
		ChildLengths = new int[count];
		ChildOffsets = new int[count];
		IEnumerator<IGraphicsPathList> enumerator = parts.GetEnumerator();
		int num = 0;
		while (enumerator.MoveNext())
		{
			// Offsets are running totals: child lengths 3 and 4 give offsets 0 and 3 and a
			// TotalLength of 7.
			ChildOffsets[num] = TotalLength;
			IGraphicsPathList child = enumerator.Current;
			Children[num] = child;
			ChildLengths[num] = child.GetLength();
			TotalLength += ChildLengths[num];
			num++;
		}
		// The last child's recorded length becomes one more than it reports (4 becomes 5 above),
		// so range reads can reach the index equal to TotalLength. With no children nothing
		// changes.
		if (num > 0)
		{
			ChildLengths[num - 1]++;
		}
	}

	[SpecialName]
	public int GetLength()
	{
		return TotalLength;
	}

	public int GetPointCount(int index)
	{
		int num = FindChildIndex(index);
		if (num >= 0)
		{
			return Children[num].GetPointCount(index - ChildOffsets[num]);
		}
		return -1;
	}

	public GraphicsPath GetPath(int index)
	{
		int num = FindChildIndex(index);
		if (num >= 0)
		{
			return Children[num].GetPath(index - ChildOffsets[num]);
		}
		return new GraphicsPath();
	}

	public GraphicsPath GetPathCopy(int index)
	{
		int num = FindChildIndex(index);
		if (num >= 0)
		{
			return Children[num].GetPathCopy(index - ChildOffsets[num]);
		}
		return new GraphicsPath();
	}

	public RectangleF GetBounds10(int index)
	{
		return GetPath(index).GetBounds();
	}

	public PointF GetPoint(int index)
	{
		int num = FindChildIndex(index);
		if (num >= 0)
		{
			return Children[num].GetPoint(index - ChildOffsets[num]);
		}
		return default(PointF);
	}

	public Matrix GetMatrix(int index)
	{
		int num = FindChildIndex(index);
		if (num >= 0)
		{
			return Children[num].GetMatrix(index - ChildOffsets[num]);
		}
		return new Matrix();
	}

	public GraphicsPath GetFlattenedPath(int index)
	{
		int num = FindChildIndex(index);
		if (num >= 0)
		{
			return Children[num].GetFlattenedPath(index - ChildOffsets[num]);
		}
		return new GraphicsPath();
	}

	public void SetPoint(int index, PointF point)
	{
		int num = FindChildIndex(index);
		if (num >= 0)
		{
			Children[num].SetPoint(index - ChildOffsets[num], point);
		}
	}

	public void SetMatrix(int index, Matrix matrix)
	{
		int num = FindChildIndex(index);
		if (num >= 0)
		{
			Children[num].SetMatrix(index - ChildOffsets[num], matrix);
		}
	}

	public void SetClosed(int index, bool closed)
	{
		int num = FindChildIndex(index);
		if (num >= 0)
		{
			Children[num].SetClosed(index - ChildOffsets[num], closed);
		}
	}

	public bool IsClosed(int index)
	{
		int num = FindChildIndex(index);
		if (num >= 0)
		{
			return Children[num].IsClosed(index - ChildOffsets[num]);
		}
		return false;
	}

	/// <summary>
	/// Copies count path types starting at global index start, splitting the request across
	/// children. target is allocated when null.
	/// </summary>
	public int[] GetPathTypeRange(int start, int count, int[] target)
	{
		int[] array = target;
		if (array == null)
		{
			array = new int[count];
		}
		int[] array2 = null;
		int num = FindChildIndex(start);
		int num2 = 0;
		if (num >= 0)
		{
			num2 = start - ChildOffsets[num];
		}
		int num3 = 0;
		if (num >= 0)
		{
			while (count != 0)
			{
				int num4 = count;
				// Clamps this chunk to what remains in the current child. For example, start 2
				// over lengths [3,5] reads 1 entry from child 0, then the rest from child 1 at
				// local index 0.
				if (num2 + num4 > ChildLengths[num])
				{
					num4 = ChildLengths[num] - num2;
				}
				IGraphicsPathList child = Children[num];
				// The first chunk is written straight into the result. Later chunks go through a
				// reusable scratch array and are copied in at the running output position.
				if (num3 == 0)
				{
					child.GetPathTypeRange(num2, num4, array);
				}
				else
				{
					if (array2 == null || array2.Length < num4)
					{
						array2 = new int[num4];
					}
					child.GetPathTypeRange(num2, num4, array2);
					Array.Copy(array2, 0, array, num3, num4);
				}
				// Every child after the first is read from its beginning.
				num2 = 0;
				num++;
				count -= num4;
				num3 += num4;
			}
		}
		return array;
	}

	public float[] GetPointRange(int start, int count, float[] target)
	{
		float[] array = target;
		// Each point takes two floats, so sizes and output positions are doubled.
		if (array == null)
		{
			array = new float[count * 2];
		}
		float[] array2 = null;
		int num = FindChildIndex(start);
		int num2 = 0;
		if (num >= 0)
		{
			num2 = start - ChildOffsets[num];
		}
		int num3 = 0;
		if (num >= 0)
		{
			while (count != 0)
			{
				int num4 = count;
				if (num2 + num4 > ChildLengths[num])
				{
					num4 = ChildLengths[num] - num2;
				}
				IGraphicsPathList child = Children[num];
				if (num3 == 0)
				{
					child.GetPointRange(num2, num4, array);
				}
				else
				{
					if (array2 == null || array2.Length < num4 * 2)
					{
						array2 = new float[num4 * 2];
					}
					child.GetPointRange(num2, num4, array2);
					Array.Copy(array2, 0, array, num3, num4 * 2);
				}
				num2 = 0;
				num++;
				count -= num4;
				num3 += num4 * 2;
			}
		}
		return array;
	}

	[SpecialName]
	public RectangleF GetBounds()
	{
		RectangleF result = default(RectangleF);
		for (int i = 0; i < Children.Length; i++)
		{
			RectangleF rect = Children[i].GetBounds();
			// An empty running rectangle is replaced rather than unioned, so the default zero
			// rectangle at the origin does not enlarge the result.
			if (result.IsEmpty)
			{
				result = rect;
			}
			else
			{
				result = RectangleF.Union(result, rect);
			}
		}
		return result;
	}

	[SpecialName]
	public GraphicsPath GetEmptyPath()
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		for (int i = 0; i < Children.Length; i++)
		{
			GraphicsPath path = Children[i].GetEmptyPath();
			graphicsPath.AddPath(path, false);
		}
		return graphicsPath;
	}

	public GraphicsPath CreateRectanglePath(float offsetX, float offsetY)
	{
		// Merges every child's path and translates the merged path by the offsets. The temporary
		// matrix is disposed once it has been applied.
		GraphicsPath graphicsPath = GetEmptyPath();
		Matrix matrix = new Matrix();
		matrix.Translate(offsetX, offsetY);
		graphicsPath.Transform(matrix);
		matrix.Dispose();
		return graphicsPath;
	}

	public RectangleF GetBoundsFor(BoundsContext context)
	{
		RectangleF result = default(RectangleF);
		context.Reset();
		for (int i = 0; i < Children.Length; i++)
		{
			Children[i].GetLength();
			// Each child is measured with a fresh BoundsContext. The running result is replaced
			// while both its width and height are non-positive.
			RectangleF additional = Children[i].GetBoundsFor(new BoundsContext());
			if (result.Height <= 0f && result.Width <= 0f)
			{
				result = additional;
			}
			else
			{
				result = RectangleF.Union(result, additional);
			}
		}
		return result;
	}

	[SpecialName]
	public RectangleF GetClipBounds()
	{
		RectangleF result = default(RectangleF);
		for (int i = 0; i < Children.Length; i++)
		{
			RectangleF rect = Children[i].GetClipBounds();
			if (result.IsEmpty)
			{
				result = rect;
			}
			else
			{
				result = RectangleF.Union(result, rect);
			}
		}
		return result;
	}

	[SpecialName]
	public IVector2 GetVector()
	{
		return null;
	}

	/// <summary>
	/// Returns -1 above TotalLength and the last child at exactly TotalLength. Otherwise it returns
	/// the first child whose local index is below its length: index 5 over offsets 0,3 and lengths
	/// 3,5 gives child 1, local index 2. A negative index falls into child 0.
	/// </summary>
	internal int FindChildIndex(int index)
	{
		if (index > TotalLength)
		{
			return -1;
		}
		if (index == TotalLength)
		{
			return Children.Length - 1;
		}
		for (int i = 0; i < ChildLengths.Length; i++)
		{
			if (index - ChildOffsets[i] < ChildLengths[i])
			{
				return i;
			}
		}
		return -1;
	}
}
