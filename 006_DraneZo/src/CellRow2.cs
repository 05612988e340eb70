/// <summary>
/// Row of layout children whose first and last GlyphBox entries decide its visibility and lock
/// state and supply the shift that GetOpacity spreads along the row.
/// </summary>
internal sealed class CellRow2 : LayoutGroup, IFlagged
{
	public bool IsVisible()
	{
		if (!(base[0] is GlyphBox))
		{
			return false;
		}
		return ((GlyphBox)base[0]).IsVisible();
	}

	public bool IsLocked()
	{
		if (!(base[gewe() - 1] is GlyphBox))
		{
			return false;
		}
		return ((GlyphBox)base[gewe() - 1]).IsLocked();
	}

	public float GetOpacity()
	{
		GlyphBox first = base[0] as GlyphBox;
		GlyphBox last = base[gewe() - 1] as GlyphBox;
		// Example: first box visible with ffxv() 3 and last box locked with ffxv() 2 moves every
		// child's ggjk by 3 and returns 5.
		float offset = 0f;
		if (first != null && first.IsVisible())
		{
			first.ffxi().ggjk += first.ffxv();
			offset += first.ffxv();
			for (int i = 1; i < gewe(); i++)
			{
				((GlyphBox)base[i]).ffxi().ggjk += offset;
			}
		}
		if (last != null && last.IsLocked())
		{
			offset += last.ffxv();
		}
		return offset;
	}
}
