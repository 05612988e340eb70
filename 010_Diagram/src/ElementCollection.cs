/*
 * Collection of GeometrySegment items whose Remove, RemoveAt2 and InsertAt pass straight through
 * to the inner list.
 */
using Aspose.Diagram;

internal sealed class ElementCollection : Collection<GeometrySegment>
{
	// Constructors
	public ElementCollection() {}

	// Functions
	public void Remove(GeometrySegment item)
	{
		InnerList.Remove(item);
	}

	public void RemoveAt2(int index)
	{
		InnerList.RemoveAt(index);
	}

	public void InsertAt(int index, GeometrySegment item)
	{
		InnerList.Insert(index, item);
	}
}
