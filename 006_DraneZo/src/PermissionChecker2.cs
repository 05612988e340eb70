/// <summary>
/// Reports a font's flag as set when its attributes pass dghy, or otherwise only when neither dghs
/// nor dghw holds.
/// </summary>
internal sealed class PermissionChecker2 : IHasFlag
{
	private readonly FontFile2 font;

	public PermissionChecker2(FontFile2 font)
	{
		this.font = font;
	}

	public bool IsSet()
	{
		PageAttributes i = PageInfoFactory.grzb(this.font);
		return i.dghy() || this.CheckAttributes(i);
	}

    private bool CheckAttributes(PageAttributes attributes)
    {
        if (attributes.dghs())
        {
            return false;
        }

        if (attributes.dghw())
        {
            return false;
        }

        return true;
    }
}
