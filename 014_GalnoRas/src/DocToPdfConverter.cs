/*
 * Binds a typed conversion job from Word Doc to PDF. Both constructors fix the source as Doc and
 * the target as Pdf, taking a path or a stream plus an optional callback that adjusts load
 * options. The overrides supply Doc-format load options and default PDF convert options.
 */
using System;
using System.IO;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.Options.Convert;

internal sealed class DocToPdfConverter 
    : TypedConversionJob<WordProcessingLoadOptions, PdfConvertOptions>
{
    public DocToPdfConverter(string path, Action<WordProcessingLoadOptions> loadOptions = null)
        : base(WordProcessingFileType.Doc, PdfFileType.Pdf, path, loadOptions)
    {
    }

    public DocToPdfConverter(Stream stream, Action<WordProcessingLoadOptions> loadOptions = null)
        : base(WordProcessingFileType.Doc, PdfFileType.Pdf, stream, loadOptions, false)
    {
    }

    protected internal override WordProcessingLoadOptions CreateLoadOptions()
    {
        return new WordProcessingLoadOptions { Format = WordProcessingFileType.Doc };
    }

    protected internal override PdfConvertOptions CreateConvertOptions()
    {
        return new PdfConvertOptions();
    }
}
