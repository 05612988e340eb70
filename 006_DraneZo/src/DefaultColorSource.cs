/// <summary>
/// An image tile that produces a solid color style: white when useWhite is set, otherwise a clone
/// of Style, or black when Style is null. Transparency is taken from IsVisible, and both
/// constructors set Compressed.
/// </summary>
internal sealed class DefaultColorSource : ImageTile
{
	internal bool useWhite;

	public override ColorValue8 CreateStyle()
	{
		ColorValue8 color = null;
		color = ((!useWhite) ? ((Style != null) ? ((ColorValue8)Style.Clone()) : new ColorValue8(0, 0, 0)) : new ColorValue8(byte.MaxValue, byte.MaxValue, byte.MaxValue));
		color.SetTransparent(IsVisible);
		return color;
	}

	public DefaultColorSource()
		: base(FillKind2.None)
	{
		Compressed = true;
	}

	public DefaultColorSource(bool useWhite)
		: base(FillKind2.Solid)
	{
		this.useWhite = useWhite;
		Compressed = true;
	}
}
