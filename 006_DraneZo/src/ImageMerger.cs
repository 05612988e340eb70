/*
 * Finds clusters of touching image shapes in a layout and replaces each cluster of two or more
 * with one composite image. For each item with non-empty bounds, CollectGroup starts a group only
 * from an image shape, and ExpandGroup grows it by adding items that intersect the group's bounds
 * inflated by 2 on each side, until nothing new joins. RenderGroup draws each member into one
 * bitmap placed at the group's top-left corner. After empty groups are pruned, the merged images
 * are appended to the layout.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class ImageMerger
{
	internal static void MergeConnectedImages(RegionLayout layout)
	{
		RegionLayout merged = new RegionLayout();
		foreach (GridCursor cursor in layout)
		{
			if (cursor.GetCurrent().GetBounds2().IsEmpty)
			{
				continue;
			}
			SortedItems group = ImageMerger.CollectGroup(cursor, layout);
			// A group of one means nothing touched the item, so it is left as it is.
			if (group.ItemCount() > 1)
			{
				ShapeSequence image = ImageMerger.RenderGroup(group);
				merged.AddElement(image);
				group.RefreshAll();
			}
		}
		layout.PruneEmptyGroups();
		layout.AppendAll(merged);
	}

	internal static SortedItems CollectGroup(GridCursor cursor, RegionLayout layout)
	{
		SortedItems group = new SortedItems();
		if (cursor.GetCurrent() is ShapeSequence)
		{
			group.Append(cursor);
			ImageMerger.ExpandGroup(group, layout);
		}
		return group;
	}

	internal static void ExpandGroup(SortedItems group, RegionLayout layout)
	{
		RectangleF area = RectangleF.Inflate(group.GetUnionBounds(), 2f, 2f);
		// The inflated area is clamped at 0 so it never reaches into negative coordinates.
		if (area.X < 0f)
		{
			area.X = 0f;
		}
		if (area.Y < 0f)
		{
			area.Y = 0f;
		}
		SortedItems near = layout.SelectIntersecting(area, false);
		// The group is expanded again while TryAdd reports a change, because new members widen the
		// union bounds and can bring in further neighbours.
		if (group.TryAdd(near))
		{
			ImageMerger.ExpandGroup(group, layout);
		}
	}

	internal static ShapeSequence RenderGroup(SortedItems group)
	{
		RectangleF rect = group.GetUnionBounds();
		PointF offset = ImageMerger.GetTopLeft(group);
		// The bitmap size is truncated to whole pixels and is at least 10 by 10; for example,
		// bounds of 4.7 by 30 give a 10 by 30 bitmap.
		Bitmap bitmap = new Bitmap(Math.Max((int)rect.Width, 10), Math.Max((int)rect.Height, 10));
		bitmap.SetResolution(1f, 1f);
		using (Graphics graphics = Graphics.FromImage(bitmap))
		{
			foreach (GridCursor cursor in group)
			{
				ShapeSequence shape = cursor.GetCurrent() as ShapeSequence;
				if (shape != null)
				{
					using (Bitmap part = new Bitmap(new MemoryStream(shape.GetData())))
					{
						part.SetResolution(1f, 1f);
						// Positions are taken relative to the group's corner and floored. For
						// example, a shape at X 12.6 with offset 10 is drawn at 2.
						graphics.DrawImage(part, (float)Math.Floor((double)(shape.GetLocation().X - offset.X)), (float)Math.Floor((double)(shape.GetLocation().Y - offset.Y)));
					}
				}
			}
		}
		return new ShapeSequence(new EditableImage(offset, new SizeF(rect.Size.Width, rect.Size.Height), bitmap));
	}

	internal static PointF GetTopLeft(SortedItems group)
	{
		// The minimum X and the minimum Y are found separately, so the corner can come from two
		// items: (5,20) and (10,3) give (5,3). The group must not be empty, because index 0 is
		// read.
		group.EnsureSorted(SortKey.Location);
		PointF pointF = group[0].GetCurrent().GetLocation();
		foreach (GridCursor cursor in group)
		{
			if (pointF.X > cursor.GetCurrent().GetLocation().X)
			{
				pointF.X = cursor.GetCurrent().GetLocation().X;
			}
			if (pointF.Y > cursor.GetCurrent().GetLocation().Y)
			{
				pointF.Y = cursor.GetCurrent().GetLocation().Y;
			}
		}
		return pointF;
	}
}
