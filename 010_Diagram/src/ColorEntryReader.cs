/*
 * Reads a color entry's IX and Color attributes from a token stream into an existing ColorEntry.
 */
using Aspose.Diagram;

internal sealed class ColorEntryReader : ProcessorBase
{
	private ColorEntry colorEntry;

	public ColorEntryReader(ColorEntry colorEntry, TokenStreamReader reader)
		: base(colorEntry.acyo(), reader)
	{
		this.colorEntry = colorEntry;
	}

	protected override void OnProcess()
	{
		colorEntry.IX = GetSource().ReadIntAttribute("IX", colorEntry.IX);
		// The current IX and the string "#ff0000" are passed to the reads as fallbacks.
		colorEntry.Color = DiagramValueConverter.ParseHtmlColor(GetSource().ReadAttributeOr("Color", "#ff0000"));
	}
}
