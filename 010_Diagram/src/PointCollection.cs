/// <summary>
/// Collection of PointF values that appends arrays in order and removes matching points.
/// </summary>
sealed class PointCollection : Aspose.Diagram.Collection<System.Drawing.PointF>
{
	public PointCollection()
	{
	}

	public void AddRange(System.Drawing.PointF[] array)
	{
		foreach (var item in array)
			InnerList.Add(item);
	}

	public void RemoveItem(System.Drawing.PointF value)
	{
		InnerList.Remove(value);
	}
}
