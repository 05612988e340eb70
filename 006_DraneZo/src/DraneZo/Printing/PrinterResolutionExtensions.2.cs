using DraneZo.Printing;

namespace DraneZo.Printing
{
    /// <summary>
    /// Provides extension methods to convert between DraneZo.Printing.PrinterResolution and System.Drawing.Printing.PrinterResolution.
    /// </summary>
    public static class PrinterResolutionExtensions
    {
        /// <summary>
        /// Converts Aspose's PrinterResolution to Native's PrinterResolution.
        /// </summary>
        /// <param name="printerResolution">The Aspose resolution instance.</param>
        /// <returns>The corresponding Native resolution.</returns>
        public static System.Drawing.Printing.PrinterResolution ToNativePrinterResolution(this PrinterResolution printerResolution)
        {
            var nativeResolution = new System.Drawing.Printing.PrinterResolution();
            // The kind is converted by its numeric value, so both enums must give each member the
            // same number.
            nativeResolution.Kind = (System.Drawing.Printing.PrinterResolutionKind)printerResolution.Kind;
            nativeResolution.X = printerResolution.X;
            nativeResolution.Y = printerResolution.Y;
            return nativeResolution;
        }

        /// <summary>
        /// Converts Native's PrinterResolution to Aspose's PrinterResolution.
        /// </summary>
        /// <param name="nativeResolution">The native .NET resolution instance.</param>
        /// <returns>The corresponding Aspose resolution.</returns>
        public static PrinterResolution ToAsposePrinterResolution(this System.Drawing.Printing.PrinterResolution nativeResolution)
        {
            // The internal constructor is used instead of the Kind setter, so the native kind is
            // stored without the range check.
            var printerResolution = new PrinterResolution(
                (PrinterResolutionKind)nativeResolution.Kind,
                nativeResolution.X,
                nativeResolution.Y
            );
            return printerResolution;
        }
    }
}
