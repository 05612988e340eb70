/*
 * Converts print-job settings between the library's PrinterSettings type and
 * System.Drawing.Printing.PrinterSettings in both directions. ToNativePrinterSettings builds a
 * fresh native object, copies the job fields through CopySettingsToNative, then passes the default
 * page settings to hcog. ToAsposePrinterSettings copies the same fields back under matching guards
 * but leaves page settings alone. Enum values are converted by plain casts, so each pair of enums
 * must share numeric values.
 */
using System.ComponentModel;
using System.Drawing.Printing;

namespace DraneZo.Printing
{
    /// <summary>
    /// Extends .NET PrinterSettings and PageSettings classes with DraneZo methods.
    /// </summary>
    public static class PrinterSettingsExtensions
    {
        /// <summary>
        /// Returns native .NET PrinterSettings class based on itself with the same settings.
        /// </summary>
        /// <returns>Native .NET PrinterSettings object.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static System.Drawing.Printing.PrinterSettings ToNativePrinterSettings(this PrinterSettings printerSettings)
        {
            // A new native instance starts from the system's default printer and its defaults, so
            // any field skipped by the guards below keeps that default.
            var nativeSettings = new System.Drawing.Printing.PrinterSettings();
            nativeSettings.CopySettingsToNative(printerSettings);
            // Page settings are handled apart from the job fields, by calling hcog on the native
            // DefaultPageSettings.
            nativeSettings.DefaultPageSettings.hcog(printerSettings.DefaultPageSettings);

            return nativeSettings;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void CopySettingsToNative(this System.Drawing.Printing.PrinterSettings nativeSettings, PrinterSettings printerSettings)
        {
            nativeSettings.Collate = printerSettings.Collate;
            nativeSettings.FromPage = printerSettings.FromPage;
            nativeSettings.MaximumPage = printerSettings.MaximumPage;
            nativeSettings.MinimumPage = printerSettings.MinimumPage;
            // A direct cast: a PrintRange value with no native counterpart carries its raw number
            // across unchanged.
            nativeSettings.PrintRange = (System.Drawing.Printing.PrintRange)printerSettings.PrintRange;
            nativeSettings.PrintToFile = printerSettings.PrintToFile;
            nativeSettings.ToPage = printerSettings.ToPage;
            // The name is copied only when hcpg returns false; otherwise the native object keeps
            // the default printer chosen at construction.
            if (!printerSettings.hcpg())
            {
                nativeSettings.PrinterName = printerSettings.PrinterName;
            }
            // A negative count, such as -1, leaves the native default copy count in place.
            if (printerSettings.Copies >= 0)
            {
                nativeSettings.Copies = (short)printerSettings.Copies;
            }
            // Duplex.Default means the native printer's own duplex setting is kept.
            if (printerSettings.Duplex != Duplex.Default)
            {
                nativeSettings.Duplex = (System.Drawing.Printing.Duplex)printerSettings.Duplex;
            }
            // An empty or null file name, or PrintToFile being false, leaves the native
            // PrintFileName untouched.
            if (printerSettings.PrintToFile && !string.IsNullOrEmpty(printerSettings.PrintFileName))
            {
                nativeSettings.PrintFileName = printerSettings.PrintFileName;
            }
        }

        /// <summary>
        /// Returns DraneZo PrinterSettings class based on itself with the same settings.
        /// </summary>
        /// <param name="nativeSettings">Native .NET PrinterSettings object.</param>
        /// <returns>DraneZo PrinterSettings object.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static PrinterSettings ToAsposePrinterSettings(this System.Drawing.Printing.PrinterSettings nativeSettings)
        {
            // Unlike the forward direction, PrinterName is always copied here, with no hcpg check.
            PrinterSettings printerSettings = new PrinterSettings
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

            if (nativeSettings.PrintToFile && !string.IsNullOrEmpty(nativeSettings.PrintFileName))
            {
                printerSettings.PrintFileName = nativeSettings.PrintFileName;
            }

            return printerSettings;
        }
    }
}
