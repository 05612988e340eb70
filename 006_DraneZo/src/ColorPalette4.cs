/// <summary>
/// Keeps a two-entry color array, one with every channel at byte.MaxValue and one with every
/// channel at 0, which the ItemSequence4 overrides return or replace by reference. GetCount reports
/// the fixed value 1, and GetTag returns a new palette filled through CopyItemsTo.
/// </summary>
internal sealed class ColorPalette4 : ItemSequence4
{
	private ColorValue8[] colors;

	private readonly int count = 1;

	public ColorPalette4()
	{
		InitializeColors();
	}

	private void InitializeColors()
	{
		colors = new ColorValue8[2]
		{
			new ColorValue8(byte.MaxValue, byte.MaxValue, byte.MaxValue),
			new ColorValue8(0, 0, 0)
		};
	}

	public override ColorValue8[] GetItems()
	{
		return colors;
	}

	public override void SetItems(ColorValue8[] items)
	{
		colors = items;
	}

	public override int GetCount()
	{
		return count;
	}

	public override object GetTag()
	{
		ItemSequence4 copy = new ColorPalette4();
		CopyItemsTo(copy);
		return copy;
	}
}
