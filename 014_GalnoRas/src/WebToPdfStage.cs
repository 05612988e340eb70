using System.Threading;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Pipeline stage that sends some sources through PDF before web conversion.
/// </summary>
internal sealed class WebToPdfStage : ConversionStep, IDocumentProcessor
{
    private readonly ConverterSettings settings;

    public WebToPdfStage(ConverterSettings converterSettings)
    {
        settings = converterSettings;
    }

    public IDocument Process(IDocument value, 
        ConvertOptions convertOptions, CancellationToken c = default)
    {
        var options = convertOptions as WebConvertOptions;

        // Stages that are not web conversions pass through unchanged.
        if (options == null)
        {
            return value;
        }

        // Do not re-convert file if source is Svg but target is Html
        if (value.GetFileType() == PageDescriptionLanguageFileType.Svg)
        {
            return value;
        }

        //Xps and DjVu sources are always converted through Pdf
        bool isDownloadSupported = value.GetFileType() == PageDescriptionLanguageFileType.Xps || value.GetFileType() == ImageFileType.DjVu;

        /*
         * create converter to convert to Pdf, that will be used to convert to Html
         * Use UsePdf option to always convert to Pdf
         */
        if (isDownloadSupported || options.UsePdf)
        {
           // A new context converts to PDF so a later stage can produce the HTML.
           var converter = new ConversionContext(settings, false);
           return converter.Process(value, convertOptions, c);
        }

        return value;
    }
}
