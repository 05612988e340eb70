/*
 * Builds the TIFF settings for rendering a DraneZo document to TIFF. Compression is set from the
 * convert options by TiffCompressionMapper, color depth stays at Default, and blank pages are kept
 * in the output.
 */
using DraneZo.Devices;
using GalnoRas.Conversion.Options.Convert;

internal sealed class PdfTiffOptionsFactory : ImageConverterBase<DraneZo.Document, TiffSettings>
{
    public PdfTiffOptionsFactory(GalnoRas.Conversion.Options.Load.LoadOptions loadOptions) : base(loadOptions) { }

    public override TiffSettings CreateTiffSettings(DraneZo.Document document, ConvertOptions convertOptions)
    {
        var tiffSettings = new TiffSettings();
        TiffCompressionMapper.SetTiffCompression(tiffSettings, convertOptions);
        tiffSettings.Depth = ColorDepth.Default;
        tiffSettings.SkipBlankPages = false;
        return tiffSettings;
    }
}
