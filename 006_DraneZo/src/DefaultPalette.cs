using System.Diagnostics.Tracing;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;

internal sealed class DefaultPalette : ItemSequence4
{
	private ColorValue8[] items;

	/// <summary>
	/// Reports 3 even though the table holds eight colors.
	/// </summary>
	private readonly int count = 3;
	
	public DefaultPalette()
	{
		InitializeItems();
	}

	private void InitializeItems()
	{
		// The eight corners of the RGB cube, from white to black.
		items = new ColorValue8[] {
			new ColorValue8(255, 255, 255),
			new ColorValue8(0, 255, 255),
			new ColorValue8(255, 0, 255),
			new ColorValue8(0, 0, 255),
			new ColorValue8(255, 255, 0),
			new ColorValue8(0, 255, 0),
			new ColorValue8(255, 0, 0),
			new ColorValue8(0, 0, 0)
		};
	}
	
	public override ColorValue8[] GetItems()
	{
		return items;
	}
	
	public override void SetItems(ColorValue8[] value)
	{
		items = value;
	}

	public override int GetCount()
	{
		return count;
	}

	public override object GetTag()
	{
		// The copy starts from the default colors, then CopyItemsTo overwrites them with this
		// palette's items.
		ItemSequence4 copy = new DefaultPalette();
		CopyItemsTo(copy);
		return copy;
	}
}
