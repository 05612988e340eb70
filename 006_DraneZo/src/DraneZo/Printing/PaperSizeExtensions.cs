/*
 * Converts between this library's PaperSize and System.Drawing.Printing.PaperSize, copying kind,
 * name, width and height in either direction.
 */
namespace DraneZo.Printing;

public static class PaperSizeExtensions
{
	public static System.Drawing.Printing.PaperSize ToNativePaperSize(this PaperSize paperSize)
	{
		// Non-custom sizes are identified by RawKind, taken from the kind's numeric value, and the
		// paper name is not copied. Only Custom sizes pass their name, through the name-taking
		// native constructor.
		if (paperSize.Kind != PaperKind.Custom)
		{
			System.Drawing.Printing.PaperSize paperSize2 = new System.Drawing.Printing.PaperSize();
			paperSize2.RawKind = (int)paperSize.Kind;
			paperSize2.Width = paperSize.Width;
			paperSize2.Height = paperSize.Height;
			return paperSize2;
		}
		return new System.Drawing.Printing.PaperSize(paperSize.PaperName, paperSize.Width, paperSize.Height);
	}

	public static PaperSize ToAsposePaperSize(this System.Drawing.Printing.PaperSize nativeSize)
	{
		return new PaperSize(nativeSize.Kind, nativeSize.PaperName, nativeSize.Width, nativeSize.Height);
	}
}
