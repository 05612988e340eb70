using Printing = System.Drawing.Printing;

namespace DraneZo.Printing
{
  /// <summary>Provides a set of extension methods for converting printer-related types.</summary>
  public static class PrinterSettingsExtensions
  {
    /// <summary>
    /// Converts Aspose-related PrinterSettings to .NET printer settings <see cref="T:System.Drawing.Printing.PrinterSettings" />.
    /// </summary>
    /// <param name="printerSettings">Printer settings to convert.</param>
    /// <returns><see cref="T:System.Drawing.Printing.PrinterSettings" /> object with properties from <paramref name="printerSettings">printerSettings</paramref>.</returns>
    public static Printing.PrinterSettings ToNativePrinterSettings(
      this PrinterSettings printerSettings)
    {
      // A new System.Drawing PrinterSettings starts from its own defaults, and any value skipped
      // below keeps that default.
      Printing.PrinterSettings nativeSettings = new Printing.PrinterSettings();
      nativeSettings.ApplyNorneToettings(printerSettings);
      // This is read after ApplyNorneToettings, so the page settings come from the object that
      // already carries the copied printer values.
      Printing.PageSettings defaultPageSettings = nativeSettings.DefaultPageSettings;
      PageSettings pageSettings = printerSettings.DefaultPageSettings;
      defaultPageSettings.SetAsposePageSettings(pageSettings);
      return nativeSettings;
    }

    internal static void ApplyNorneToettings(
      this Printing.PrinterSettings nativeSettings,
      PrinterSettings printerSettings)
    {
      nativeSettings.Collate = printerSettings.Collate;
      nativeSettings.FromPage = printerSettings.FromPage;
      nativeSettings.MaximumPage = printerSettings.MaximumPage;
      nativeSettings.MinimumPage = printerSettings.MinimumPage;
      // This cast keeps the numeric value, so it depends on both PrintRange enums sharing the same
      // underlying numbers.
      nativeSettings.PrintRange = (Printing.PrintRange) printerSettings.PrintRange;
      nativeSettings.PrintToFile = printerSettings.PrintToFile;
      nativeSettings.ToPage = printerSettings.ToPage;
      // An empty printer name is not copied, so the native printer name keeps its initial value.
      if (!printerSettings.IsPrinterNameEmpty())
        nativeSettings.PrinterName = printerSettings.PrinterName;
      // Negative copy counts are skipped and the native count stays as it was.
      if (printerSettings.Copies >= 0)
        nativeSettings.Copies = (short) printerSettings.Copies;
      // Duplex.Default is not passed on, so the native duplex setting stays unchanged. Other
      // values are cast by number.
      if (printerSettings.Duplex != Duplex.Default)
        nativeSettings.Duplex = (Printing.Duplex) printerSettings.Duplex;
      // The file name is copied only when printing to file and a non-empty name is given.
      if (!printerSettings.PrintToFile || string.IsNullOrEmpty(printerSettings.PrintFileName))
        return;
      nativeSettings.PrintFileName = printerSettings.PrintFileName;
    }

    /// <summary>
    /// Converts .NET printer settings <see cref="T:System.Drawing.Printing.PrinterSettings" /> to Aspose-specific ones.
    /// </summary>
    /// <param name="nativeSettings">Printer settings to convert.</param>
    /// <returns><see cref="T:DraneZo.Printing.PrinterSettings" /> object with properties from <paramref name="nativeSettings">nativeSettings</paramref>.</returns>
    public static PrinterSettings ToAsposePrinterSettings(
      this Printing.PrinterSettings nativeSettings)
    {
      PrinterSettings asposePrinterSettings = new PrinterSettings();
      asposePrinterSettings.Collate = nativeSettings.Collate;
      asposePrinterSettings.FromPage = nativeSettings.FromPage;
      asposePrinterSettings.MaximumPage = nativeSettings.MaximumPage;
      asposePrinterSettings.MinimumPage = nativeSettings.MinimumPage;
      asposePrinterSettings.PrinterName = nativeSettings.PrinterName;
      asposePrinterSettings.PrintRange = (PrintRange) nativeSettings.PrintRange;
      asposePrinterSettings.PrintToFile = nativeSettings.PrintToFile;
      asposePrinterSettings.ToPage = nativeSettings.ToPage;
      // Negative copy counts are not copied, so the Aspose object keeps its own value.
      if (nativeSettings.Copies >= (short) 0)
        asposePrinterSettings.Copies = nativeSettings.Copies;
      if (nativeSettings.Duplex != Printing.Duplex.Default)
        asposePrinterSettings.Duplex = (Duplex) nativeSettings.Duplex;
      // PrintFileName is read only when PrintToFile is set. Otherwise the Aspose file name keeps
      // its default.
      if (nativeSettings.PrintToFile && !string.IsNullOrEmpty(nativeSettings.PrintFileName))
        asposePrinterSettings.PrintFileName = nativeSettings.PrintFileName;
      return asposePrinterSettings;
    }
  }
}
