/*
 * Converts resolutions to and from System.Drawing.Printing.PrinterResolution, casting the kind
 * between the two enums by numeric value and copying X and Y.
 */
namespace DraneZo.Printing;

public static class PrinterResolutionExtensions
{
	public static System.Drawing.Printing.PrinterResolution ToNativePrinterResolution(this PrinterResolution printerResolution)
	{
		return new System.Drawing.Printing.PrinterResolution
		{
			Kind = (System.Drawing.Printing.PrinterResolutionKind)printerResolution.Kind,
			X = printerResolution.X,
			Y = printerResolution.Y
		};
	}

	public static PrinterResolution ToAsposePrinterResolution(this System.Drawing.Printing.PrinterResolution nativeResolution)
	{
		// Uses the internal constructor, so the native kind is stored without the Kind setter's
		// range check.
		return new PrinterResolution((PrinterResolutionKind)nativeResolution.Kind, nativeResolution.X, nativeResolution.Y);
	}
}
