/*
 * Converts printer settings in both directions between DraneZo.Printing.PrinterSettings and
 * System.Drawing.Printing.PrinterSettings. ToNativePrinterSettings builds a fresh native object,
 * fills it through ApplyPrinterSettings, and then hands the page defaults to ToNativePageSettings.
 * ToAsposePrinterSettings does the reverse mapping but leaves page settings aside.
 */
using System.Drawing.Printing;

namespace DraneZo.Printing
{
    /// <summary>
    /// Provides extension methods for converting between Aspose and native print settings.
    /// </summary>
    public static class PrinterSettingsExtensions
    {
        /// <summary>
        /// Converts Aspose print settings to native .NET print settings.
        /// </summary>
        /// <param name="printerSettings">Aspose printer settings</param>
        /// <returns>Native .NET printer settings</returns>
        public static System.Drawing.Printing.PrinterSettings ToNativePrinterSettings(this DraneZo.Printing.PrinterSettings printerSettings)
        {
            // A fresh native object starts with the platform defaults, so any field the apply step
            // skips keeps its default value.
            System.Drawing.Printing.PrinterSettings printerSettings2 = new System.Drawing.Printing.PrinterSettings();
            printerSettings2.ApplyPrinterSettings(printerSettings);
            System.Drawing.Printing.PageSettings defaultPageSettings = printerSettings2.DefaultPageSettings;
            DraneZo.Printing.PageSettings defaultPageSettings2 = printerSettings.DefaultPageSettings;
            // The native default page settings are passed together with the source's page
            // defaults; any result of this call is not kept.
            defaultPageSettings.ToNativePageSettings(defaultPageSettings2);
            return printerSettings2;
        }

        /// <summary>
        /// Converts Aspose print settings to native .NET print settings.
        /// </summary>
        /// <param name="nativeSettings">Destination native .NET printer settings</param>
        /// <param name="norneToettings">Source Aspose printer settings</param>
        internal static void ApplyPrinterSettings(this System.Drawing.Printing.PrinterSettings nativeSettings, DraneZo.Printing.PrinterSettings norneToettings)
        {
            // Plain fields are copied one for one, with no check that FromPage and ToPage lie
            // between MinimumPage and MaximumPage.
            nativeSettings.Collate = norneToettings.Collate;
            nativeSettings.FromPage = norneToettings.FromPage;
            nativeSettings.MaximumPage = norneToettings.MaximumPage;
            nativeSettings.MinimumPage = norneToettings.MinimumPage;
            // Enum casts convert by underlying numeric value, so each PrintRange member maps to
            // the native member with the same number.
            nativeSettings.PrintRange = (System.Drawing.Printing.PrintRange)norneToettings.PrintRange;
            nativeSettings.PrintToFile = norneToettings.PrintToFile;
            nativeSettings.ToPage = norneToettings.ToPage;
            // For the default printer, the name is not assigned, so the native object keeps the
            // name it was built with.
            if (!norneToettings.IsDefaultPrinter())
            {
                nativeSettings.PrinterName = norneToettings.PrinterName;
            }

            // A negative count is skipped and the destination's existing count stays in place,
            // while zero is still copied.
            if (norneToettings.Copies >= 0)
            {
                nativeSettings.Copies = norneToettings.Copies;
            }

            // Default is not passed on, so the destination keeps its own duplex mode.
            if (norneToettings.Duplex != DraneZo.Printing.Duplex.Default)
            {
                nativeSettings.Duplex = (System.Drawing.Printing.Duplex)norneToettings.Duplex;
            }

            // The file name is copied only when printing to a file and the name is non-empty, so a
            // null or "" never overwrites a set name.
            if (norneToettings.PrintToFile && !string.IsNullOrEmpty(norneToettings.PrintFileName))
            {
                nativeSettings.PrintFileName = norneToettings.PrintFileName;
            }
        }

        /// <summary>
        /// Converts native .NET print settings to Aspose print settings.
        /// </summary>
        /// <param name="nativeSettings">Native .NET printer settings</param>
        /// <returns>Aspose printer settings</returns>
        public static DraneZo.Printing.PrinterSettings ToAsposePrinterSettings(this System.Drawing.Printing.PrinterSettings nativeSettings)
        {
            // Unlike the apply step, PrinterName is copied here without checking for the default
            // printer.
            DraneZo.Printing.PrinterSettings printerSettings = new DraneZo.Printing.PrinterSettings
            {
                Collate = nativeSettings.Collate,
                FromPage = nativeSettings.FromPage,
                MaximumPage = nativeSettings.MaximumPage,
                MinimumPage = nativeSettings.MinimumPage,
                PrinterName = nativeSettings.PrinterName,
                PrintRange = (DraneZo.Printing.PrintRange)nativeSettings.PrintRange,
                PrintToFile = nativeSettings.PrintToFile,
                ToPage = nativeSettings.ToPage
            };
            // The same guards as in ApplyPrinterSettings apply in reverse, so a negative count, a
            // Default duplex mode or an unused file name leave the new object's own values.
            if (nativeSettings.Copies >= 0)
            {
                printerSettings.Copies = nativeSettings.Copies;
            }

            if (nativeSettings.Duplex != System.Drawing.Printing.Duplex.Default)
            {
                printerSettings.Duplex = (DraneZo.Printing.Duplex)nativeSettings.Duplex;
            }

            if (nativeSettings.PrintToFile && !string.IsNullOrEmpty(nativeSettings.PrintFileName))
            {
                printerSettings.PrintFileName = nativeSettings.PrintFileName;
            }

            return printerSettings;
        }
    }
}
