/// <summary>
/// TextNodeBase preset with 1, a table label and 16449.
/// </summary>
internal sealed class ColorPaletteRecord : TextNodeBase
{
	public ColorPaletteRecord() : base(1, StringTable.GetString2(-231447534), 16449)
	{
	}
}
