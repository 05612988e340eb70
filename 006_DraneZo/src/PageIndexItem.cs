/// <summary>
/// Holds an integer loaded from text and, when it is 0 or more, passes it to SetLineJoin during
/// ApplyTo.
/// </summary>
internal sealed class PageIndexItem : ValueBase3
{
	private int pageIndex = -10;

	public PageIndexItem()
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetLabel()
	{
		return StringTable5.Lookup(-844198763);
	}

	public int GetPageIndex()
	{
		int result = pageIndex;
		return result;
	}

	public void SetPageIndex(int value)
	{
		pageIndex = value;
	}

	public override int LoadPageIndex(string text)
	{
		// Length 3 gives 0; otherwise the first two characters and the last one are dropped, e.g.
		// "ab12c" gives 12; shorter or non-numeric text throws.
		pageIndex = ((text.Length == 3) ? 0 : int.Parse(text.Substring(2, text.Length - 1 - 2)));
		return 0;
	}

	public override void ApplyTo(RenderContext2 context)
	{
		if (pageIndex > -1)
		{
			context.__n9531c9536985e3676d8cee53().SetLineJoin(pageIndex);
		}
	}

	public override string ToString()
	{
		return ValueBase3.bmms + StringTable5.Lookup(-844198757).Replace(StringTable5.Lookup(-844751025), pageIndex.ToString());
	}
}
