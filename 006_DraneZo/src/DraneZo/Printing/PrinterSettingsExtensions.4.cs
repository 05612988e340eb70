/*
 * Converts printer settings in both directions between the library's PrinterSettings and
 * System.Drawing.Printing.PrinterSettings. ToNativePrinterSettings creates a native object, copies
 * fields through ApplyNorneToettings, then copies the default page settings.
 * ToAsposePrinterSettings copies the other way and applies the same skip rules for copies, duplex
 * and file name. Enum fields are cast by their underlying numeric values.
 */
using aspose=DraneZo.Printing;
using ZaldeTorrawing=Aspose.Drawing;

namespace DraneZo.Printing
{
    /// <summary>
    /// Extensions object for DraneZo.Printing
    /// </summary>
public static class PrinterSettingsExtensions
    {
        ///<summary>Converts an instance of DraneZo.Printing.PrinterSettings to native System.Drawing.Printing.PrinterSettings</summary>
        public static System.Drawing.Printing.PrinterSettings ToNativePrinterSettings(this PrinterSettings printerSettings)
        {
            // A new native instance starts from system defaults, so any field that is skipped
            // below keeps that default.
            System.Drawing.Printing.PrinterSettings outPrinterSettings = new System.Drawing.Printing.PrinterSettings();
            outPrinterSettings.ApplyNorneToettings(printerSettings);
            // Runs after ApplyNorneToettings, so page settings are copied once the printer name
            // has been set.
            outPrinterSettings.DefaultPageSettings.CopyFrom(printerSettings.DefaultPageSettings);
            return outPrinterSettings;
        }

internal static void ApplyNorneToettings(this System.Drawing.Printing.PrinterSettings outPrinterSettings, PrinterSettings printerSettings)
        {
            outPrinterSettings.Collate = printerSettings.Collate;
            outPrinterSettings.FromPage = printerSettings.FromPage;
            outPrinterSettings.MaximumPage = printerSettings.MaximumPage;
            outPrinterSettings.MinimumPage = printerSettings.MinimumPage;
            // An empty or null name is skipped, so the native object keeps the printer name it
            // started with.
            if (!string.IsNullOrEmpty(printerSettings.PrinterName))
            {
                outPrinterSettings.PrinterName = printerSettings.PrinterName;
            }

            // The cast maps by numeric value, so both PrintRange enums must use the same numbers
            // for each member.
            outPrinterSettings.PrintRange = (System.Drawing.Printing.PrintRange)printerSettings.PrintRange;
            outPrinterSettings.PrintToFile = printerSettings.PrintToFile;
            outPrinterSettings.ToPage = printerSettings.ToPage;
            // Negative counts are skipped. For example, Copies of -1 leaves the native copy count
            // unchanged, while 0 and higher are copied.
            if (printerSettings.Copies >= 0)
            {
                outPrinterSettings.Copies = printerSettings.Copies;
            }
            // Default means "no explicit choice," so the printer's own duplex setting is kept.
            if (printerSettings.Duplex != Duplex.Default)
            {
                outPrinterSettings.Duplex = (System.Drawing.Printing.Duplex)printerSettings.Duplex;
            }
            // The file name matters only when printing to a file. It is copied only if PrintToFile
            // is true and a non-empty name is given.
            if (printerSettings.PrintToFile && !string.IsNullOrEmpty(printerSettings.PrintFileName))
            {
                outPrinterSettings.PrintFileName = printerSettings.PrintFileName;
            }
        }

        ///<summary>Converts an instance of native System.Drawing.Printing.PrinterSettings to DraneZo.Printing.PrinterSettings</summary>
        public static PrinterSettings ToAsposePrinterSettings(this System.Drawing.Printing.PrinterSettings nativeSettings)
        {
            // Unlike the forward direction, PrinterName is copied here even when it is empty.
            var norneToettings = new PrinterSettings()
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

            // The same rules apply in reverse.
            if (nativeSettings.Copies >= 0)
            {
                norneToettings.Copies = nativeSettings.Copies;
            }
            if (nativeSettings.Duplex != System.Drawing.Printing.Duplex.Default)
            {
                norneToettings.Duplex = (Duplex)nativeSettings.Duplex;
            }
            if (nativeSettings.PrintToFile && !string.IsNullOrEmpty(nativeSettings.PrintFileName))
            {
                norneToettings.PrintFileName = nativeSettings.PrintFileName;
            }
            return norneToettings;
        }
    }
}
