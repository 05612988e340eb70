using System.Drawing.Printing;


namespace DraneZo.Printing
{
    /// <summary>
    /// Contains extension method to create a real .NET PrinterSettings object from a DraneZo.Printing PrinterSettings object.
    /// </summary>
    public static class PrinterSettingsExtensions
    {
        /// <summary>
        /// Creates a real .NET PrinterSettings object from a DraneZo.Printing PrinterSettings object.
        /// </summary>
        public static System.Drawing.Printing.PrinterSettings ToNativePrinterSettings(this PrinterSettings printerSettings)
        {
            // A new native settings object starts on the system's default printer;
            // ApplyNorneToettings overwrites only what the source defines.
            var result = new System.Drawing.Printing.PrinterSettings();
            result.ApplyNorneToettings(printerSettings);
            result.DefaultPageSettings.hglg(printerSettings.DefaultPageSettings);
            return result;
        }

        /// <summary>
        /// Properties with their own value rules are applied last, and only when the source holds a
        /// value the native setter accepts; otherwise the target keeps its current value.
        /// </summary>
        internal static void ApplyNorneToettings(this System.Drawing.Printing.PrinterSettings target, PrinterSettings source)
        {
            target.Collate = source.Collate;
            target.FromPage = source.FromPage;
            target.MaximumPage = source.MaximumPage;
            target.MinimumPage = source.MinimumPage;
            // Only an explicitly chosen printer is copied, so otherwise the native object keeps
            // its own default printer.
            if (!source.IsUsingDefaultPrinter())
            {
                target.PrinterName = source.PrinterName;
            }
            // Converted by numeric value between the two PrintRange enums.
            target.PrintRange = (System.Drawing.Printing.PrintRange)source.PrintRange;
            target.PrintToFile = source.PrintToFile;
            target.ToPage = source.ToPage;

            if (source.Copies >= 0)  // Copies doesn't allow negative values.
                target.Copies = source.Copies;
            if (source.Duplex != Duplex.Default)  // Duplex doesn't allow Duplex.Default.
                target.Duplex = ((System.Drawing.Printing.Duplex)source.Duplex);
            if (source.PrintToFile && !string.IsNullOrEmpty(source.PrintFileName))  // PrintFileName doesn't allow null or empty values.
                target.PrintFileName = source.PrintFileName;
        }

        /// <summary>
        /// Converts a System.Drawing.Printing.PrinterSettings instance to DraneZo.Printing.PrinterSettings.
        /// </summary>
        public static PrinterSettings ToAsposePrinterSettings(this System.Drawing.Printing.PrinterSettings nativeSettings)
        {
            // Assigning PrinterName here clears the default-printer flag, so the result never
            // reports IsUsingDefaultPrinter, even when the native object named the default
            // printer.
            var result = new PrinterSettings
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

            if (nativeSettings.Copies >= 0)  // Copies doesn't allow negative values.
                result.Copies = nativeSettings.Copies;
            if (nativeSettings.Duplex != System.Drawing.Printing.Duplex.Default)  // Duplex doesn't allow Duplex.Default.
                result.Duplex = (Duplex)nativeSettings.Duplex;
            // When PrintToFile is false, the result keeps an empty file name.
            if (nativeSettings.PrintToFile && !string.IsNullOrEmpty(nativeSettings.PrintFileName))  // PrintFileName doesn't allow null or empty values.
                result.PrintFileName = nativeSettings.PrintFileName;

            return result;
        }
    }
}
