/*
 * Converts printer settings between the library's own type and
 * System.Drawing.Printing.PrinterSettings, in both directions and field by field. The forward path
 * builds a fresh native object and copies the plain fields through CopyPrinterSettings. It then
 * hands the native default page settings, together with the source's, to PageSettingsExtensions.
 * Fields with a "not set" form are skipped, so the target keeps the value it already had: the
 * default printer, negative copies, Default duplex and an empty file name.
 */
namespace DraneZo.Printing
{
    public static class PrinterSettingsExtensions
    {
        public static System.Drawing.Printing.PrinterSettings ToNativePrinterSettings(this global::DraneZo.Printing.PrinterSettings printerSettings)
        {
            var nativeSettings = new System.Drawing.Printing.PrinterSettings();
            // Copying runs first, so the DefaultPageSettings read next belongs to a native object
            // that already carries the copied printer fields.
            nativeSettings.CopyPrinterSettings(printerSettings);

            var nativeDefaultPageSettings = nativeSettings.DefaultPageSettings;
            PageSettingsExtensions.ToNativeDefaultPageSettingsInternal(
                nativeDefaultPageSettings,
                printerSettings.DefaultPageSettings);

            return nativeSettings;
        }

        internal static void CopyPrinterSettings(
            this System.Drawing.Printing.PrinterSettings nativeSettings, 
            global::DraneZo.Printing.PrinterSettings printerSettings)
        {
            nativeSettings.Collate = printerSettings.Collate;
            nativeSettings.FromPage = printerSettings.FromPage;
            nativeSettings.MaximumPage = printerSettings.MaximumPage;
            nativeSettings.MinimumPage = printerSettings.MinimumPage;
            // Both enums are cast by number, so this relies on the two PrintRange enums sharing
            // numeric values.
            nativeSettings.PrintRange = (System.Drawing.Printing.PrintRange)printerSettings.PrintRange;
            nativeSettings.PrintToFile = printerSettings.PrintToFile;
            nativeSettings.ToPage = printerSettings.ToPage;

            // For the default printer, the name stays whatever the freshly constructed native
            // object holds.
            if (!printerSettings.IsDefaultPrinter())
            {
                nativeSettings.PrinterName = printerSettings.PrinterName;
            }

            // A negative count leaves the native copy count unchanged: -1 keeps the native value,
            // while 2 sets two copies.
            if (printerSettings.Copies >= 0)
            {
                nativeSettings.Copies = (short)printerSettings.Copies;
            }

            // Default means no explicit choice, so the native duplex mode is left as it is; any
            // other value is cast by number.
            if (printerSettings.Duplex != global::DraneZo.Printing.Duplex.Default)
            {
                nativeSettings.Duplex = (System.Drawing.Printing.Duplex)printerSettings.Duplex;
            }

            // If PrintToFile is false or the name is empty, the native PrintFileName is left
            // untouched.
            if (printerSettings.PrintToFile && !string.IsNullOrEmpty(printerSettings.PrintFileName))
            {
                nativeSettings.PrintFileName = printerSettings.PrintFileName;
            }
        }

        /// <summary>
        /// This is the reverse mapping. Unlike the forward path, it copies PrinterName
        /// unconditionally, and the same Copies and Duplex guards decide which fields keep the new
        /// object's defaults.
        /// </summary>
        public static global::DraneZo.Printing.PrinterSettings ToAsposePrinterSettings(this System.Drawing.Printing.PrinterSettings nativeSettings)
        {
            var printerSettings = new global::DraneZo.Printing.PrinterSettings
            {
                Collate = nativeSettings.Collate,
                FromPage = nativeSettings.FromPage,
                MaximumPage = nativeSettings.MaximumPage,
                MinimumPage = nativeSettings.MinimumPage,
                PrinterName = nativeSettings.PrinterName,
                PrintRange = (global::DraneZo.Printing.PrintRange)nativeSettings.PrintRange,
                PrintToFile = nativeSettings.PrintToFile,
                ToPage = nativeSettings.ToPage,
            };

            if (nativeSettings.Copies >= 0)
            {
                printerSettings.Copies = nativeSettings.Copies;
            }

            if (nativeSettings.Duplex != System.Drawing.Printing.Duplex.Default)
            {
                printerSettings.Duplex = (global::DraneZo.Printing.Duplex)nativeSettings.Duplex;
            }

            // As in the forward mapping, the file name is only copied when it is non-empty.
            if (nativeSettings.PrintToFile && !string.IsNullOrEmpty(nativeSettings.PrintFileName))
            {
                printerSettings.PrintFileName = nativeSettings.PrintFileName;
            }

            return printerSettings;
        }
    }
}
