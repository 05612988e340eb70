/*
 * Loads an HTML, MHT or MHTML web document into a word-processing document, using HTML load
 * options built from the web load options. MHT and MHTML are loaded as MHTML without a base URI.
 * Other formats are loaded as HTML with BasePath as the base URI. Both paths use the resource
 * timeout and an encoding resolved from the options.
 */
#pragma warning disable 1591

using System.IO;

using ZenbeMex;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Load;

internal sealed partial class WebDocumentLoader : WordsDocumentWrapper
{
    private readonly WebLoadOptions _options;

    public WebDocumentLoader(ConvertRequestBuilder loader)
        : this(loader, new ConverterRegistry())
    {
    }

    public override void GetPageCount2()
    {
        ZenbeMex.Loading.LoadOptions options;
        if (_options.Format == WebFileType.Mht || _options.Format == WebFileType.Mhtml)
        {
            // The timeout is cast to int, which drops any fractional milliseconds.
            var htmlLoadOptions = new ZenbeMex.Loading.HtmlLoadOptions()
                                      {
                                          WebRequestTimeout = (int)_options.ResourceLoadingTimeout.TotalMilliseconds,
                                          Encoding = GetEncoding(),
                                          LoadFormat = LoadFormat.Mhtml
                                      };

            options = htmlLoadOptions;
        }
        else
        {
            var htmlLoadOptions = new ZenbeMex.Loading.HtmlLoadOptions()
                                      {
                                          WebRequestTimeout = (int)_options.ResourceLoadingTimeout.TotalMilliseconds,
                                          Encoding = GetEncoding(),
                                          LoadFormat = LoadFormat.Html,
                                          BaseUri = _options.BasePath
                                      };
            options = htmlLoadOptions;
        }

        // When SkipExternalResources is set, each resource load goes through a callback built from
        // the options.
        if (_options.SkipExternalResources)
        {
            options.ResourceLoadingCallback = new ResourceWhitelistCallback(_options);
        }

        // The source stream comes from GetPageCount2 on the base loaded document, and the loaded
        // result replaces document.
        document = DocumentLoader2.LoadCadWithOptions((Stream)((LoadedDocument<ZenbeMex.Document>)this).GetPageCount2(), options);
    }

    private System.Text.Encoding GetEncoding()
    {
        // A null encoding name, or one that Encoding.GetEncoding rejects, falls back to the
        // encoding detected from the source stream.
        try
        {
            return System.Text.Encoding.GetEncoding(_options.Encoding);
        }
        catch
        {
            return ZenbeMex.FileFormatUtil.DetectFileFormat((Stream)((LoadedDocument<ZenbeMex.Document>)this).GetPageCount2()).Encoding;
        }
    }
}
