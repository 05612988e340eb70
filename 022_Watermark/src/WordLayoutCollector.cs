/*
 * Builds an Aspose-style layout collector over the document of a word-processing content and
 * disposes it through the usual dispose pattern.
 */
using System;
using ZenbeMex.Layout;

internal sealed partial class WordLayoutCollector : IDisposable
{
    private readonly LayoutCollector collector;

    public WordLayoutCollector(GalnoRas.Watermark.Contents.WordProcessing.WordProcessingContent content)
    {
        collector = new LayoutCollector(content.GetDocument());
    }

    public void Dispose()
    {
        Dispose(true);
        // Suppressing finalization after an explicit dispose stops the finalizer from running a
        // second cleanup.
        GC.SuppressFinalize(this);
    }
}
