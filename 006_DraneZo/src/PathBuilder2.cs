/// <summary>
/// Builds a path on a ShapeContainer. The constructor puts the container at z-order 1000. MoveTo
/// sets its left and top, and LineTo sets its offsets. Each Add method wraps its argument in a
/// geometry item tied to the current NodeList3 and appends it to the container's geometry items.
/// </summary>
internal sealed class PathBuilder2
{
	private NodeList3 currentList;

	private ShapeContainer container;

	public PathBuilder2(ShapeContainer curve)
	{
		currentList = new NodeList3();
		container = curve;
		curve.SetZOrder(1000);
	}

	public ShapeContainer GetPage()
	{
		return container;
	}

	public void MoveTo(double x, double y)
	{
		container.SetLeft(x);
		container.SetTop(y);
	}

	public void LineTo(double x, double y)
	{
		container.SetOffsetX(x);
		container.SetOffsetY(y);
	}

	public void CommitPath()
	{
		// The list is added to the container's transform collection and then set to null. A second
		// call therefore adds nothing, and items added afterwards are tied to null.
		if (currentList != null)
		{
			container.GetTransform().Add(currentList);
		}
		currentList = null;
	}

	public void AddLine(DoublePair pair)
	{
		Point2D2 point = new Point2D2(pair.GetFirst(), pair.GetSecond());
		point.SetAnchor(currentList);
		container.GetGeometry().GetItems().Add(point);
	}

	public void AddMarker(Extent2 extent)
	{
		Point2D3 point = new Point2D3(extent.GetWidth(), extent.GetHeight());
		point.SetOwner(currentList);
		container.GetGeometry().GetItems().Add(point);
	}

	public void AddCurve(BoundingBox3D box)
	{
		Transform2D transform = new Transform2D(box.GetX1(), box.GetY1(), box.GetX2(), box.GetY2(), box.GetZ1(), box.GetZ2());
		transform.bpvu(currentList);
		container.GetGeometry().GetItems().Add(transform);
	}

	public void AddPoint(SizeValue size)
	{
		Point2D point = new Point2D(size.GetWidth(), size.GetHeight());
		point.SetTag(currentList);
		container.GetGeometry().GetItems().Add(point);
	}

	internal void AppendLast(CloneableCollection source)
	{
		// Adds the source's own item objects, so both collections share them.
		foreach (ICloneableVector item in source.GetItems())
		{
			container.GetGeometry().GetItems().Add(item);
		}
	}

	internal void AppendShifted(CloneableCollection source, double dx, double dy)
	{
		foreach (ICloneableVector item in source.GetItems())
		{
			// Each item is copied and the copy is translated; the source item is not translated.
			ICloneableVector copy = item.Copy();
			copy.Translate(dx, dy);
			container.GetGeometry().GetItems().Add(copy);
		}
	}
}
