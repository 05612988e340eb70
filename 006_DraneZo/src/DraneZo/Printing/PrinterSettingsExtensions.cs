/*
 * Converts printer settings between the library's PrinterSettings and
 * System.Drawing.Printing.PrinterSettings, in both directions. The forward path creates a native
 * instance, copies the print fields through ApplyToNativeSettings, then copies the default page
 * settings. Some fields are copied only when set: a non-empty printer name, a non-negative copy
 * count, a duplex mode other than Default, and a file name when printing to file.
 */
using System.Drawing.Printing;

namespace DraneZo.Printing;

public static class PrinterSettingsExtensions
{
    public static System.Drawing.Printing.PrinterSettings ToNativePrinterSettings(this DraneZo.Printing.PrinterSettings printerSettings)
    {
        System.Drawing.Printing.PrinterSettings nativePrinterSettings = new System.Drawing.Printing.PrinterSettings();
        nativePrinterSettings.ApplyToNativeSettings(printerSettings);
        nativePrinterSettings.DefaultPageSettings.CopyFrom(printerSettings.DefaultPageSettings);
    
        return nativePrinterSettings;
    }

    /// <summary>
    /// Writes the library settings onto an existing native instance, leaving native values in place
    /// wherever a field is skipped.
    /// </summary>
    internal static void ApplyToNativeSettings(this System.Drawing.Printing.PrinterSettings nativeSettings, DraneZo.Printing.PrinterSettings settings)
    {
        nativeSettings.Collate = settings.Collate;
        nativeSettings.FromPage = settings.FromPage;
        nativeSettings.MaximumPage = settings.MaximumPage;
        nativeSettings.MinimumPage = settings.MinimumPage;
        // The cast maps by numeric value, so both PrintRange enums must share their values; the
        // same holds for Duplex below.
        nativeSettings.PrintRange = (System.Drawing.Printing.PrintRange)settings.PrintRange;
        nativeSettings.PrintToFile = settings.PrintToFile;
        nativeSettings.ToPage = settings.ToPage;

        // An empty name keeps the printer the native instance already has, which for a new
        // instance is the default printer.
        if (!string.IsNullOrEmpty(settings.PrinterName))
        {
            nativeSettings.PrinterName = settings.PrinterName;
        }

        if (settings.Copies >= 0)
        {
            nativeSettings.Copies = settings.Copies;
        }

        if (settings.Duplex != DraneZo.Printing.Duplex.Default)
        {
            nativeSettings.Duplex = (System.Drawing.Printing.Duplex)settings.Duplex;
        }

        if (settings.PrintToFile && ! string.IsNullOrEmpty(settings.PrintFileName))
        {
            nativeSettings.PrintFileName = settings.PrintFileName;
        }
    }

    /// <summary>
    /// The reverse mapping, where PrinterName is copied even when empty.
    /// </summary>
    public static DraneZo.Printing.PrinterSettings ToAsposePrinterSettings(this System.Drawing.Printing.PrinterSettings nativeSettings)
    {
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

        if (nativeSettings.Copies >= 0)
        {
            printerSettings.Copies = nativeSettings.Copies;
        }

        if (nativeSettings.Duplex != System.Drawing.Printing.Duplex.Default)
        {
            printerSettings.Duplex = (DraneZo.Printing.Duplex)nativeSettings.Duplex;
        }

        // As in the forward copy, an empty name is not copied back.
        if (nativeSettings.PrintToFile && !string.IsNullOrEmpty(nativeSettings.PrintFileName))
        {
            printerSettings.PrintFileName = nativeSettings.PrintFileName;
        }

        return printerSettings;
    }
}
