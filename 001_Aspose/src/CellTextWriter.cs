/// <summary>
/// Turns line-separator characters into newlines, interns the text as a shared string and caches it
/// under Version.
/// </summary>
internal sealed class CellTextWriter : Record
{
	public CellTextWriter()
	{

	}

	internal override void Finish(ParseContext context, SheetTableBuilder builder)
	{
		if (Name != null)
		{
			Name = Name.Replace('\u2028', '\n');
		}
		CellText cellText = context.Workbook.Worksheets.SharedStrings.GetOrAdd(Name);
		builder.StyleCache.Add(Version, cellText);
	}
}
