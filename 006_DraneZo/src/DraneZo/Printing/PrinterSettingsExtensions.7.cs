using System;
using System.Drawing.Printing;

namespace DraneZo.Printing
{
    /// <summary>
    /// Contains the conversion methods for printer settings.
    /// </summary>
    public static class PrinterSettingsExtensions
    {
        /// <summary>
        /// Converts Aspose printer settings to native Windows printer settings.
        /// </summary>
        /// <param name="printerSettings">The Aspose printer settings.</param>
        /// <returns>The converted printer settings.</returns>
        public static System.Drawing.Printing.PrinterSettings ToNativePrinterSettings(this PrinterSettings printerSettings)
        {
            var result = new System.Drawing.Printing.PrinterSettings();
            result.ApplyPrinterSettings(printerSettings);
            // Runs after ApplyPrinterSettings so the page settings are written against the printer
            // that call may have chosen.
            result.DefaultPageSettings.ToNativePageSettings(printerSettings.DefaultPageSettings);
            return result;
        }

        /// <summary>
        /// Copies the general settings onto an existing native object. Page settings are handled
        /// separately by the caller.
        /// </summary>
        internal static void ApplyPrinterSettings(this System.Drawing.Printing.PrinterSettings native, PrinterSettings printerSettings)
        {
            native.Collate = printerSettings.Collate;
            native.FromPage = printerSettings.FromPage;
            native.MaximumPage = printerSettings.MaximumPage;
            native.MinimumPage = printerSettings.MinimumPage;
            native.PrintRange = (System.Drawing.Printing.PrintRange)printerSettings.PrintRange;
            native.PrintToFile = printerSettings.PrintToFile;
            native.ToPage = printerSettings.ToPage;

            //DraneZo.Printing.PrinterSettings.PrinterName returns empty string when no printer name is provided.
            //But we need to use local printer so left it empty in such case.
            if (!printerSettings.UseDefalutPrinter())
            {
                native.PrinterName = printerSettings.PrinterName;
            }

            // A negative count is skipped and the native copy count is left as it was, since the
            // native setter rejects values below zero.
            if (printerSettings.Copies >= 0)
            {
                native.Copies = printerSettings.Copies;
            }
            // Default leaves the native duplex untouched. Other values are cast by number, so both
            // Duplex enums must keep matching values.
            if (printerSettings.Duplex != DraneZo.Printing.Duplex.Default)
            {
                native.Duplex = (System.Drawing.Printing.Duplex)printerSettings.Duplex;
            }

            // The file name is copied only when printing to file and a name is given. Otherwise
            // the native object keeps its own name.
            if (printerSettings.PrintToFile)
            {
                if (!String.IsNullOrEmpty(printerSettings.PrintFileName))
                {
                    native.PrintFileName = printerSettings.PrintFileName;
                }
            }
        }

        /// <summary>
        /// Converts native Windows printer settings to Aspose printer settings.
        /// </summary>
        /// <param name="nativeSettings">The native printer settings.</param>
        /// <returns>The converted printer settings.</returns>
        public static DraneZo.Printing.PrinterSettings ToAsposePrinterSettings(this System.Drawing.Printing.PrinterSettings nativeSettings)
        {
            var settings = new DraneZo.Printing.PrinterSettings()
            {
                Collate = nativeSettings.Collate,
                FromPage = nativeSettings.FromPage,
                MaximumPage = nativeSettings.MaximumPage,
                MinimumPage = nativeSettings.MinimumPage,
                PrinterName = nativeSettings.PrinterName,
                PrintRange = (DraneZo.Printing.PrintRange)nativeSettings.PrintRange,
                PrintToFile = nativeSettings.PrintToFile,
                ToPage = nativeSettings.ToPage,
            };
            // Negative counts are skipped, so the new settings keep their initial copy count.
            if (nativeSettings.Copies >= 0)
            {
                settings.Copies = nativeSettings.Copies;
            }
            // Default is not copied back, so the new settings keep their initial duplex value.
            if (nativeSettings.Duplex != System.Drawing.Printing.Duplex.Default)
            {
                settings.Duplex = (DraneZo.Printing.Duplex)nativeSettings.Duplex;
            }

            // The file name is read only when printing to file. Otherwise it is left unset.
            if (nativeSettings.PrintToFile && !string.IsNullOrEmpty(nativeSettings.PrintFileName))
            {
                settings.PrintFileName = nativeSettings.PrintFileName;
            }

            return settings;
        }
    }
}
