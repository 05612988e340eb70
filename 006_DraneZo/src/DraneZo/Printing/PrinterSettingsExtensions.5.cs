/*
 * Converts print settings in both directions between the DraneZo PrinterSettings type and
 * System.Drawing.Printing.PrinterSettings. The forward path creates a new native object, copies
 * the scalar fields through CopyNorneToettingsTo, and then passes the default page settings to
 * ToNativePageSettings. The reverse path builds a DraneZo object in a single initializer. Both
 * directions copy Copies, Duplex and PrintFileName only when they hold a usable value, so
 * otherwise the target keeps its own defaults.
 */
using System;
using System.Drawing.Printing;

namespace DraneZo.Printing
{
    public static class PrinterSettingsExtensions
    {
        /// <summary>
        /// Convert <see cref="DraneZo.Printing.PrinterSettings"/> into <see cref="System.Drawing.Printing.PrinterSettings"/>
        /// </summary>
        /// <param name="printerSettings"><see cref="DraneZo.Printing.PrinterSettings"/> which will be converted</param>
        /// <returns><see cref="System.Drawing.Printing.PrinterSettings"/> which was converted from <see cref="DraneZo.Printing.PrinterSettings"/></returns>
        public static System.Drawing.Printing.PrinterSettings ToNativePrinterSettings(this PrinterSettings printerSettings)
        {
            // A new native object starts with the system default printer and its settings, and any
            // field skipped below keeps that value.
            var nativeSettings = new System.Drawing.Printing.PrinterSettings();

            nativeSettings.CopyNorneToettingsTo(printerSettings);
            // Default page settings are carried over by a separate extension once the printer
            // fields have been written.
            nativeSettings.DefaultPageSettings.ToNativePageSettings(printerSettings.DefaultPageSettings);

            return nativeSettings;
        }

        internal static void CopyNorneToettingsTo(this System.Drawing.Printing.PrinterSettings nativeSettings, PrinterSettings printerSettings)
        {
            nativeSettings.Collate = printerSettings.Collate;
            nativeSettings.FromPage = printerSettings.FromPage;
            nativeSettings.MaximumPage = printerSettings.MaximumPage;
            nativeSettings.MinimumPage = printerSettings.MinimumPage;
            // The enum cast maps by numeric value, so both PrintRange enums must keep matching
            // numbers.
            nativeSettings.PrintRange = (System.Drawing.Printing.PrintRange)printerSettings.PrintRange;
            nativeSettings.PrintToFile = printerSettings.PrintToFile;
            nativeSettings.ToPage = printerSettings.ToPage;

            if (printerSettings.HasPrinter())
            {
                nativeSettings.PrinterName = printerSettings.PrinterName;
            }

            // Negative counts are skipped because the native Copies setter rejects values below
            // zero, so a count of -1 leaves the native default in place.
            if (printerSettings.Copies >= 0)
            {
                nativeSettings.Copies = printerSettings.Copies;
            }
            // Duplex.Default is never written, so the native object keeps whatever duplex value it
            // already reports.
            if (printerSettings.Duplex != Duplex.Default)
            {
                nativeSettings.Duplex = (System.Drawing.Printing.Duplex)printerSettings.Duplex;
            }

            if (printerSettings.PrintToFile && !string.IsNullOrEmpty(printerSettings.PrintFileName))
            {
                nativeSettings.PrintFileName = printerSettings.PrintFileName;
            }
        }

        public static PrinterSettings ToAsposePrinterSettings(this System.Drawing.Printing.PrinterSettings nativeSettings)
        {
            // Unlike the forward path, PrinterName is copied here without any printer check.
            var printerSettings = new PrinterSettings()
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
            // A native Default duplex leaves the DraneZo Duplex at its own initial value.
            if (nativeSettings.Duplex != System.Drawing.Printing.Duplex.Default)
            {
                printerSettings.Duplex = (Duplex)nativeSettings.Duplex;
            }

            // As in the forward conversion, an empty name is not copied.
            if (nativeSettings.PrintToFile && !string.IsNullOrEmpty(nativeSettings.PrintFileName))
            {
                printerSettings.PrintFileName = nativeSettings.PrintFileName;
            }

            return printerSettings;
        }
    }
}
