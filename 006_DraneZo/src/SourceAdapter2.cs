/*
 * Presents a named item as an identified one whose label is the item's name and whose code is
 * always 0.
 */
using DraneZo;

internal sealed class SourceAdapter2 : IIdentified
{
	private INamedItem source;

	public SourceAdapter2(INamedItem excelSheetEntry)
	{
		source = excelSheetEntry;
	}

	public INamedItem GetSource()
	{
		return source;
	}

	public int GetCode()
	{
		return 0;
	}

	public string GetLabel()
	{
		return source.GetName();
	}
}
