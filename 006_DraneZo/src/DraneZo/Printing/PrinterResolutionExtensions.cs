/*
 * Converts resolutions between this library's PrinterResolution and System.Drawing.Printing's,
 * copying X and Y and casting the kind by its integer value. A kind converts correctly only where
 * both enums give that integer the same meaning.
 */
using System.Drawing.Printing;

namespace DraneZo.Printing;

public static class PrinterResolutionExtensions
{
	public static System.Drawing.Printing.PrinterResolution ToNativePrinterResolution(this PrinterResolution printerResolution)
	{
		System.Drawing.Printing.PrinterResolution printerResolution2 = new System.Drawing.Printing.PrinterResolution();
		printerResolution2.Kind = (System.Drawing.Printing.PrinterResolutionKind)printerResolution.Kind;
		printerResolution2.X = printerResolution.X;
		printerResolution2.Y = printerResolution.Y;
		return printerResolution2;
	}

	public static PrinterResolution ToAsposePrinterResolution(this System.Drawing.Printing.PrinterResolution nativeResolution)
	{
		// Uses the internal constructor, so the local Kind setter's range check is not applied to
		// the incoming kind.
		return new PrinterResolution((PrinterResolutionKind)nativeResolution.Kind, nativeResolution.X, nativeResolution.Y);
	}
}
