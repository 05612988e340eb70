/*
 * Converts loaded web documents to HTM, HTML, MHT or MHTML. When the target extension equals the
 * source's, the document is re-saved through a ResourceCollector and the first captured resource
 * stream is copied into the output. Otherwise the source stream is reloaded into a ZenbeMex
 * document with HTML load options and saved with this converter's save options. Per-page output is
 * not supported and throws.
 */
using Aspose.Html.Saving.ResourceHandlers;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed class HtmlConverter3 : ConverterBase<WebDocumentLoader2, WebConvertOptions>
{
    public static readonly IEnumerable<KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<WebDocumentLoader2, WebConvertOptions>.CreateSourceTargetPairs((IEnumerable<FileType>)WebLoader.CanLoad, (IEnumerable<FileType>)new GalnoRas.Conversion.FileTypes.FileType[4]
    {
  (GalnoRas.Conversion.FileTypes.FileType)  WebFileType.Htm,
  (GalnoRas.Conversion.FileTypes.FileType)  WebFileType.Html,
  (GalnoRas.Conversion.FileTypes.FileType)  WebFileType.Mht,
  (GalnoRas.Conversion.FileTypes.FileType)  WebFileType.Mhtml
    });

    public HtmlConverter3(ConversionRequest request)
      : base(request) { }

    protected override void WriteOutput(WebDocumentLoader2 document, Stream output, CancellationToken cancellationToken = default(CancellationToken))
    {
        WebDocumentLoader2 htmlDocument = document;
        // Only the extensions are compared, so .html to .html takes this branch while .htm to
        // .html goes through ZenbeMex.
        if (htmlDocument.OriginalFileType.Extension == this.GetConvertOptions().Format.Extension)
        {
            ResourceCollector handler = new ResourceCollector();
            try
            {
                htmlDocument.GetDocument().Save((ResourceHandler)handler);
                // The output is cleared before copying, so bytes already in the stream cannot
                // trail the new content.
                output.SetLength(0L);
                // Only the first collected resource (Item1 is its stream) is written, and it is
                // rewound so the copy starts at its first byte whatever position saving left it
                // at.
                Stream stream = handler.savedResources[0].Item1;
                stream.Position = 0L;
                stream.CopyTo(output, StreamUtilities.GetBufferSize(stream));
            }
            finally
            {
                ((IDisposable)handler).Dispose();
            }
        }
        else
        {
            // Other targets go through ZenbeMex, which is given the base path, the resource
            // timeout in milliseconds and MHTML or HTML as the load format.
            WebLoadOptions loadOptions = htmlDocument.LoadOptions as WebLoadOptions ?? new WebLoadOptions();
            // Either MHT spelling loads as Mhtml; every other source loads as Html.
            ZenbeMex.LoadFormat loadFormat = ZenbeMex.LoadFormat.Html;
            if (htmlDocument.OriginalFileType == WebFileType.Mhtml || htmlDocument.OriginalFileType == WebFileType.Mht)
                loadFormat = ZenbeMex.LoadFormat.Mhtml;
            // The timeout is cast to whole milliseconds, so a TimeSpan of 2.5 s becomes 2500.
            ZenbeMex.Loading.HtmlLoadOptions fileTypeLoadOptions = new ZenbeMex.Loading.HtmlLoadOptions() { LoadFormat = loadFormat, BaseUri = loadOptions.BasePath, WebRequestTimeout = (int)loadOptions.ResourceLoadingTimeout.TotalMilliseconds };
            // When external resources are to be skipped, loading is routed through a
            // ResourceWhitelistCallback built from the same load options.
            if (loadOptions.SkipExternalResources)
                fileTypeLoadOptions.ResourceLoadingCallback = (ZenbeMex.Loading.IResourceLoadingCallback)new ResourceWhitelistCallback(loadOptions);
            ZenbeMex.Document wordsDocument = DocumentLoader2.LoadCadWithOptions(htmlDocument.Stream, (ZenbeMex.Loading.LoadOptions)fileTypeLoadOptions);
            ZenbeMex.Saving.SaveOptions saveOptions = this.GetSaveOptions(wordsDocument);
            wordsDocument.Save(output, saveOptions);
        }
    }

    protected override void WritePage(WebDocumentLoader2 document, Stream output, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        // Single pages cannot be written from web documents; callers must use WriteOutput.
        throw new NotSupportedException(ResourceStrings.GetString(1061106363));
    }
}
