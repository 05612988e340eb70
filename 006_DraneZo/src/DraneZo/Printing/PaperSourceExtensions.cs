/*
 * Copies a paper source between this library's PaperSource and System.Drawing.Printing's in either
 * direction, creating a new object each time and moving only RawKind and SourceName. The local
 * Kind is then derived from the copied RawKind.
 */
using System.Drawing.Printing;

namespace DraneZo.Printing;

public static class PaperSourceExtensions
{
	public static System.Drawing.Printing.PaperSource ToNativePaperSource(this PaperSource paperSource)
	{
		System.Drawing.Printing.PaperSource paperSource2 = new System.Drawing.Printing.PaperSource();
		paperSource2.RawKind = paperSource.RawKind;
		paperSource2.SourceName = paperSource.SourceName;
		return paperSource2;
	}

	public static PaperSource ToAsposePaperSource(this System.Drawing.Printing.PaperSource nativeSource)
	{
		PaperSource paperSource = new PaperSource();
		paperSource.RawKind = nativeSource.RawKind;
		paperSource.SourceName = nativeSource.SourceName;
		return paperSource;
	}
}
