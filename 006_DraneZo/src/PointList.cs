/// <summary>
/// Represents a list of points.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("SVGPointList")]
[ElementType(ElementKind.List)]
sealed internal class PointList : ItemList<ItemElement>
{	
	#region Cloning
    /// <summary>
	/// Clone content to another object
	/// </summary>
    internal override object DeepClone()
	{
		ItemElement p1 = null;
		PointList points = new PointList();
		foreach (ItemElement item in this)
        {
            // Each item is deep-cloned, so the new list shares no items with this one. An empty
            // list yields an empty PointList.
            points.akmq( (ItemElement) (p1 = item).DeepClone() );
        }
		return points;
	}
	#endregion

    /// <summary>
    /// Gets a string that represents the current object.
    /// </summary>
    /// <returns>ToString value</returns>
    public override string ToString()
    {
        return Serializer.cfsj<PointList>(this);
    }
}
