/*
 * Converts between the library's PrinterSettings and System.Drawing.Printing.PrinterSettings in
 * both directions. ToNativePrinterSettings creates a native object, fills it through
 * CopyToNativePrinterSettings, then passes the source's default page settings to hcwi on the
 * native page settings. ToAsposePrinterSettings does the reverse copy with initializers plus
 * guarded assignments.
 */
using System.Drawing.Printing;

namespace DraneZo.Printing
{
    public static class PrinterSettingsExtensions
    {
        public static System.Drawing.Printing.PrinterSettings ToNativePrinterSettings(
            this PrinterSettings printerSettings)
        {
            var result = new System.Drawing.Printing.PrinterSettings();
            result.CopyToNativePrinterSettings(printerSettings);

            var pageSettings = result.DefaultPageSettings;
            var origPageSettings = printerSettings.DefaultPageSettings;
            pageSettings.hcwi(origPageSettings);
            return result;
        }

        internal static void CopyToNativePrinterSettings(this System.Drawing.Printing.PrinterSettings target, PrinterSettings source)
        {
            target.Collate = source.Collate;
            target.FromPage = source.FromPage;
            target.MaximumPage = source.MaximumPage;
            target.MinimumPage = source.MinimumPage;
            // The cast keeps the numeric value, so each PrintRange member maps to the native
            // member with the same number.
            target.PrintRange = (System.Drawing.Printing.PrintRange)source.PrintRange;
            target.PrintToFile = source.PrintToFile;
            target.ToPage = source.ToPage;

            // The skip flag is set at construction and cleared by setting PrinterName or
            // PrinterUri, so an untouched source leaves the native default printer in place.
            if (!source.ShouldSkipPrinterName())
                target.PrinterName = source.PrinterName;

            // Copies starts at -1 to mean unset; in that case the native object keeps its own copy
            // count.
            if (source.Copies >= 0)
                target.Copies = source.Copies;

            if (source.Duplex != Duplex.Default)
                target.Duplex = (System.Drawing.Printing.Duplex)source.Duplex;

            if (source.PrintToFile && !string.IsNullOrEmpty(source.PrintFileName))
                target.PrintFileName = source.PrintFileName;
        }

        public static PrinterSettings ToAsposePrinterSettings(this System.Drawing.Printing.PrinterSettings nativeSettings)
        {
            // Setting PrinterName here clears the skip flag, so converting this result back to
            // native copies the printer name.
            var result = new PrinterSettings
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

            // The guard keeps a negative count away from the Copies setter, which throws on it.
            if (nativeSettings.Copies >= 0)
                result.Copies = nativeSettings.Copies;

            if (nativeSettings.Duplex != System.Drawing.Printing.Duplex.Default)
                result.Duplex = (Duplex)nativeSettings.Duplex;

            if (nativeSettings.PrintToFile && !string.IsNullOrEmpty(nativeSettings.PrintFileName))
                result.PrintFileName = nativeSettings.PrintFileName;

            return result;
        }
    }
}
