/// <summary>
/// Base class for drawing callbacks whose hooks do nothing by default, so subclasses override only
/// the ones they need. ResolveLayout returns the given level unchanged, and UpdateIndex leaves the
/// index as it is.
/// </summary>
internal class DrawingHookBase
{
	protected virtual void OnElementStart(BlockNode3 element)
	{
	}

	protected virtual void OnElementEnd()
	{
	}

	protected virtual void OnGlyphDrawn(StyledElement element, int side, float radius)
	{
	}

	protected virtual Node2 ResolveLayout(NestedLevel level, LayoutNode node, CellRef cell, int flags)
	{
		return level;
	}

	protected virtual void UpdateIndex(Node2 node, ref int index)
	{
	}

	protected virtual void OnTextRunEnd(StyledElement element)
	{
	}

	protected virtual void OnLevelChanged(int position)
	{
	}
}
