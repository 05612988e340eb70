/*
 * Converts paper sources to and from System.Drawing.Printing.PaperSource by copying RawKind,
 * rather than the derived Kind, together with SourceName.
 */
namespace DraneZo.Printing;

public static class PaperSourceExtensions
{
	public static System.Drawing.Printing.PaperSource ToNativePaperSource(this PaperSource paperSource)
	{
		return new System.Drawing.Printing.PaperSource
		{
			RawKind = paperSource.RawKind,
			SourceName = paperSource.SourceName
		};
	}

	public static PaperSource ToAsposePaperSource(this System.Drawing.Printing.PaperSource nativeSource)
	{
		return new PaperSource
		{
			RawKind = nativeSource.RawKind,
			SourceName = nativeSource.SourceName
		};
	}
}
