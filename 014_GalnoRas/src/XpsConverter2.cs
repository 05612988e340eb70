/*
 * Converts the sources listed by four loaders to XPS through a document wrapper, saving either the
 * whole document or a single page with options built for it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using Saving =ZenbeMex.Saving;

internal sealed partial class XpsConverter2 
    : ConverterBase<WordsDocumentWrapper, PageDescriptionLanguageConvertOptions>
{
    public XpsConverter2(ConversionRequest converter) : base(converter)
    {
    }
    /// <summary>
    /// The source list concatenates the four loaders' CanLoad lists, and each source is paired with
    /// Xps as the only target.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<WordsDocumentWrapper, PageDescriptionLanguageConvertOptions>.CreateSourceTargetPairs(WordDocumentConverter2.CanLoad.Concat(MarkdownLoader.CanLoad).Concat(TextLogConverter.CanLoad).Concat(ImageLoadFormats.CanLoad), new FileType[] { PageDescriptionLanguageFileType.Xps });

    protected override void WriteOutput(WordsDocumentWrapper value, System.IO.Stream stream, CancellationToken c = default)
    {
        var document = value;
        var  saveOptions = CreateSaveOptions(document.GetDocument());
        document.GetDocument().Save(stream, saveOptions);
    }

    protected override void WritePage(WordsDocumentWrapper value, System.IO.Stream stream, int pageNumber, CancellationToken c = default)
    {
        var document = value;
        var saveOptions = CreateSaveOptions(document.GetDocument());
        // The 1-based page number is shifted to zero-based, so page 2 becomes index 1 and only
        // that page is written.
        saveOptions.PageSet = new Saving.PageSet(pageNumber - 1);
        document.GetDocument().Save(stream, saveOptions);
    }
}
