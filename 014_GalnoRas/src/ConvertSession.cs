/*
 * Holds the source request, the loaded document and the convert options for one conversion, and
 * releases the document on Dispose.
 */
using System;
using GalnoRas.Conversion.Options.Convert;

internal abstract class ConvertSession : ConversionResult, IDisposable
{
    readonly IDocument document;
    readonly ConvertOptions convertOptions;
    readonly ConvertRequestBuilder source;

    protected ConvertSession(ConvertRequestBuilder sourceFile, IDocument option, ConvertOptions options)
    {
        document = option;
        convertOptions = options;
        source = sourceFile;
    }

    protected virtual void ReleaseResources(bool disposing)
    {
        // Only the explicit disposing path touches the document. A false argument does nothing
        // here, and a null document is skipped.
        if (!disposing) return;
        GetDocument()?.Dispose();
    }

    public IDocument GetDocument() { return document; }
    public ConvertOptions GetConvertOptions() { return convertOptions; }
    public ConvertRequestBuilder GetSource() { return source; }

    public void Dispose() { ReleaseResources(disposing: true); GC.SuppressFinalize(this); }
}
