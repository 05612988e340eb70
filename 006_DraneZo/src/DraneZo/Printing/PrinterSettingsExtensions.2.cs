using System.Drawing.Printing;

namespace DraneZo.Printing
{
    public static class PrinterSettingsExtensions
    {
        /// <summary>
        /// Converts an DraneZo.Printing.PrinterSettings object to a System.Drawing.Printing.PrinterSettings object.
        /// </summary>
        /// <param name="printerSettings">The DraneZo.Printing.PrinterSettings object to be converted.</param>
        /// <returns>A System.Drawing.Printing.PrinterSettings object that represents the converted PrinterSettings object.</returns>
        public static System.Drawing.Printing.PrinterSettings ToNativePrinterSettings(this PrinterSettings printerSettings)
        {
            System.Drawing.Printing.PrinterSettings ps = new System.Drawing.Printing.PrinterSettings();

            ps.CopyToNative(printerSettings);
            ps.DefaultPageSettings.CopyFrom(printerSettings.DefaultPageSettings);

            return ps;
        }

        internal static void CopyToNative(this System.Drawing.Printing.PrinterSettings native, PrinterSettings printerSettings)
        {
            native.Collate = printerSettings.Collate;
            native.FromPage = printerSettings.FromPage;
            native.MaximumPage = printerSettings.MaximumPage;
            native.MinimumPage = printerSettings.MinimumPage;
            // Cast by numeric value, so the two PrintRange enums must keep matching values.
            native.PrintRange = (System.Drawing.Printing.PrintRange)printerSettings.PrintRange;
            native.PrintToFile = printerSettings.PrintToFile;
            native.ToPage = printerSettings.ToPage;

            // When the source targets all printers, the printer name the new native object started
            // with is kept.
            if (!printerSettings.IsAllPrintersDestination())
            {
                native.PrinterName = printerSettings.PrinterName;
            }

            // The native Copies setter rejects negative values, so these are skipped and the
            // native count is left as it is.
            if (printerSettings.Copies >= 0)
            {
                native.Copies = printerSettings.Copies;
            }

            // Duplex.Default leaves the native value untouched. The cast maps by number, so both
            // Duplex enums must keep matching values.
            if (printerSettings.Duplex != Duplex.Default)
            {
                native.Duplex = (System.Drawing.Printing.Duplex)printerSettings.Duplex;
            }

            // A null or empty file name never overwrites the native one.
            if (printerSettings.PrintToFile && !string.IsNullOrEmpty(printerSettings.PrintFileName))
            {
                native.PrintFileName = printerSettings.PrintFileName;
            }
        }

        /// <summary>
        /// Converts a System.Drawing.Printing.PrinterSettings object to an DraneZo.Printing.PrinterSettings object.
        /// </summary>
        /// <param name="nativeSettings">The System.Drawing.Printing.PrinterSettings object to be converted.</param>
        /// <returns>An DraneZo.Printing.PrinterSettings object that represents the converted PrinterSettings object.</returns>
        public static PrinterSettings ToAsposePrinterSettings(this System.Drawing.Printing.PrinterSettings nativeSettings)
        {
            // Unlike CopyToNative, the printer name is copied here unconditionally.
            var printerSettings = new PrinterSettings
            {
                Collate = nativeSettings.Collate,
                FromPage = nativeSettings.FromPage,
                MaximumPage = nativeSettings.MaximumPage,
                MinimumPage = nativeSettings.MinimumPage,
                PrinterName = nativeSettings.PrinterName,
                PrintRange = (PrintRange)nativeSettings.PrintRange,
                PrintToFile = nativeSettings.PrintToFile,
                ToPage = nativeSettings.ToPage
            };

            if (nativeSettings.Copies >= 0)
            {
                printerSettings.Copies = nativeSettings.Copies;
            }

            if (nativeSettings.Duplex != System.Drawing.Printing.Duplex.Default)
            {
                printerSettings.Duplex = (Duplex)nativeSettings.Duplex;
            }

            // An empty name is skipped, as in the forward conversion. When not printing to file, it
            // stays at its default.
            if (nativeSettings.PrintToFile && !string.IsNullOrEmpty(nativeSettings.PrintFileName))
            {
                printerSettings.PrintFileName = nativeSettings.PrintFileName;
            }

            return printerSettings;
        }
    }
}
