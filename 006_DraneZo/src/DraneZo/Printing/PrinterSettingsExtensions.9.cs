/*
 * Converts printer settings between the library's PrinterSettings and
 * System.Drawing.Printing.PrinterSettings in both directions. ToNativePrinterSettings builds a new
 * native object, copies the general fields through ApplyToNativeSettings, then copies the default
 * page settings. Range, collation and print-to-file flags are copied as they are, while copies,
 * duplex and the file name are copied only when they hold a usable value, so the target keeps its
 * own value otherwise.
 */
using System.Drawing.Printing;

namespace DraneZo.Printing
{
    public static class PrinterSettingsExtensions
    {
        public static System.Drawing.Printing.PrinterSettings ToNativePrinterSettings(
            this PrinterSettings printerSettings)
        {
            var nativeSettings = new System.Drawing.Printing.PrinterSettings();
            nativeSettings.ApplyToNativeSettings(printerSettings);
            nativeSettings.DefaultPageSettings.ApplySettings(printerSettings.DefaultPageSettings);
            return nativeSettings;
        }


        internal static void ApplyToNativeSettings(this System.Drawing.Printing.PrinterSettings nativeSettings, PrinterSettings norneToettings)
        {
            nativeSettings.Collate = norneToettings.Collate;
            nativeSettings.FromPage = norneToettings.FromPage;
            nativeSettings.MaximumPage = norneToettings.MaximumPage;
            nativeSettings.MinimumPage = norneToettings.MinimumPage;
            // The enum cast maps by underlying numeric value, so both PrintRange enums must share
            // member values.
            nativeSettings.PrintRange = (System.Drawing.Printing.PrintRange)norneToettings.PrintRange;
            nativeSettings.PrintToFile = norneToettings.PrintToFile;
            nativeSettings.ToPage = norneToettings.ToPage;
            
            // When IsDefault() is true, the native object keeps the printer name it was
            // constructed with.
            if (!norneToettings.IsDefault())
            {
                nativeSettings.PrinterName = norneToettings.PrinterName;    
            }

            // A negative count such as -1 is skipped and leaves the native copy count unchanged,
            // while 0 is still copied.
            if (norneToettings.Copies >=0 )
            {
                nativeSettings.Copies = norneToettings.Copies;
            }

            // Duplex.Default is treated as "no preference" and leaves the native duplex mode
            // untouched.
            if (norneToettings.Duplex != Duplex.Default)
            {
                nativeSettings.Duplex = (System.Drawing.Printing.Duplex)norneToettings.Duplex;
            }

            if (norneToettings.PrintToFile)
            {
               
                // A null or empty name keeps the native file name even in print-to-file mode.
                if (!string.IsNullOrEmpty(norneToettings.PrintFileName))
                {
                    nativeSettings.PrintFileName = norneToettings.PrintFileName;
                }
            }
        }

        /// <summary>
        /// Unlike the other direction, the printer name is always copied here, and page settings
        /// are not converted.
        /// </summary>
        public static PrinterSettings ToAsposePrinterSettings(
            this System.Drawing.Printing.PrinterSettings nativeSettings)
        {
            var norneToettings = new PrinterSettings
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
            
            // Negative counts leave the new object's own Copies value in place.
            if (nativeSettings.Copies >= 0)
            {
                norneToettings.Copies = nativeSettings.Copies;
            }

            if (nativeSettings.Duplex != System.Drawing.Printing.Duplex.Default)
            {
                norneToettings.Duplex = (Duplex)nativeSettings.Duplex;
            }


            // The file name is copied only in print-to-file mode, and only when it is non-empty.
            if (nativeSettings.PrintToFile && !string.IsNullOrEmpty(nativeSettings.PrintFileName))
            {
                norneToettings.PrintFileName = nativeSettings.PrintFileName;
            }

            return norneToettings;
        }
    }
}
