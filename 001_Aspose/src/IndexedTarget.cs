/// <summary>
/// Pairs a DrawingElement with an integer position, both fixed at construction and exposed
/// read-only.
/// </summary>
internal sealed class IndexedTarget
{
	private DrawingElement target;

	private int index;

	internal DrawingElement GetTarget()
	{
		return target;
	}

	internal int GetIndex()
	{
		return index;
	}

	internal IndexedTarget(DrawingElement element, int position)
	{
		target = element;
		index = position;
	}
}
