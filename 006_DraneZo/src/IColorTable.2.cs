/// <summary>
/// Exposes a color table's contents both as raw uint entries and as ColorTableEntry objects.
/// </summary>
internal interface IColorTable

{
	uint[] GetEntries();

	System.Collections.Generic.List<ColorTableEntry> GetItems();

}
