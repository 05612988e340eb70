/*
 * Converts printer settings in both directions between the library's own PrinterSettings and
 * System.Drawing.Printing.PrinterSettings. The forward path builds a native instance, copies the
 * general fields through ApplyNorneToettings, then copies the default page settings. Values that
 * are unset, negative or Default are skipped, so the target keeps its own value for them.
 */
using DraneZo.Printing;

namespace DraneZo.Printing
{
    /// <summary>
    /// Methods of <see cref="DraneZo.Printing.PrinterSettings"/> extension
    /// </summary>
    public static class PrinterSettingsExtensions
    {
        /// <summary>
        /// Creates an instance of <see cref="System.Drawing.Printing.PrinterSettings"/> from <see cref="DraneZo.Printing.PrinterSettings"/>
        /// </summary>
        /// <param name="printerSettings">Source instance</param>
        /// <returns>Instance of <see cref="System.Drawing.Printing.PrinterSettings"/> recreated from <see cref="DraneZo.Printing.PrinterSettings"/> settings</returns>
        public static System.Drawing.Printing.PrinterSettings ToNativePrinterSettings(this PrinterSettings printerSettings)
        {
            var nativeSettings = new System.Drawing.Printing.PrinterSettings();
            // General settings are applied before the page settings are copied onto the native
            // DefaultPageSettings.
            nativeSettings.ApplyNorneToettings(printerSettings);
            nativeSettings.DefaultPageSettings.UpdateFrom(printerSettings.DefaultPageSettings);
            return nativeSettings;
        }

        internal static void ApplyNorneToettings(this System.Drawing.Printing.PrinterSettings nativeSettings, PrinterSettings printerSettings)
        {
            nativeSettings.Collate = printerSettings.Collate;
            nativeSettings.FromPage = printerSettings.FromPage;
            nativeSettings.MaximumPage = printerSettings.MaximumPage;
            nativeSettings.MinimumPage = printerSettings.MinimumPage;
            // This is a numeric enum cast, so each value maps to the native member with the same
            // underlying number.
            nativeSettings.PrintRange = (System.Drawing.Printing.PrintRange)printerSettings.PrintRange;
            nativeSettings.PrintToFile = printerSettings.PrintToFile;
            nativeSettings.ToPage = printerSettings.ToPage;

            // Without a name, the native object keeps the printer it selected when it was
            // constructed.
            if (printerSettings.HasPrinterName())
                nativeSettings.PrinterName = printerSettings.PrinterName;

            // A negative count, such as -1, is skipped, and the native copy count stays unchanged.
            if (printerSettings.Copies >= 0)
                nativeSettings.Copies = printerSettings.Copies;

            if (printerSettings.Duplex != Duplex.Default)
                // Values of Printing.Duplex matches System.Drawing.Printing.Duplex
                nativeSettings.Duplex = (System.Drawing.Printing.Duplex)printerSettings.Duplex;

            // A file name is copied only when printing to a file, so an empty name never replaces
            // the native one.
            if (printerSettings.PrintToFile && !string.IsNullOrEmpty(printerSettings.PrintFileName))
                nativeSettings.PrintFileName = printerSettings.PrintFileName;
        }

        /// <summary>
        /// Unlike the forward direction, PrinterName is copied even when it is empty, and page
        /// settings are not converted.
        /// </summary>
        public static PrinterSettings ToAsposePrinterSettings(this System.Drawing.Printing.PrinterSettings nativeSettings)
        {
            var settings = new PrinterSettings
            {
                Collate = nativeSettings.Collate,
                FromPage = nativeSettings.FromPage,
                MaximumPage = nativeSettings.MaximumPage,
                MinimumPage = nativeSettings.MinimumPage,
                PrinterName = nativeSettings.PrinterName,
                PrintRange = (PrintRange)nativeSettings.PrintRange,
                PrintToFile = nativeSettings.PrintToFile,
                ToPage = nativeSettings.ToPage,
            };

            // These checks mirror the ones in ApplyNorneToettings, so skipped values keep the
            // defaults of the new PrinterSettings.
            if (nativeSettings.Copies >= 0)
                settings.Copies = nativeSettings.Copies;

            if (nativeSettings.Duplex != System.Drawing.Printing.Duplex.Default)
                settings.Duplex = (Duplex)nativeSettings.Duplex;

            if (nativeSettings.PrintToFile && !string.IsNullOrEmpty(nativeSettings.PrintFileName))
                settings.PrintFileName = nativeSettings.PrintFileName;


            return settings;
        }
    }
}
