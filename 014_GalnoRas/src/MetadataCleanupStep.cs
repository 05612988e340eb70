/*
 * Pipeline step that acts only on ProtectedPresentationLoader documents. It clears built-in and
 * custom document properties according to the flags in the document's load options, when those
 * options are IMetadataLoadOptions.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System.Threading;

internal sealed class MetadataCleanupStep : ConversionStep, IDocumentProcessor
{
    public MetadataCleanupStep() {}

    public IDocument ClearDocumentProperties(IDocument document, ConvertOptions convertOptions, CancellationToken cancellationToken = default(CancellationToken))
    {
        var presentation = document as ProtectedPresentationLoader;
        if (presentation == null)
        {
            return document;
        }

        var metadataLoadOptions = document.GetLoadOptions() as IMetadataLoadOptions;
        if (metadataLoadOptions != null)
        {
            if (metadataLoadOptions.ClearBuiltInDocumentProperties)
            {
                presentation.GetDocument().DocumentProperties.ClearBuiltInProperties();
            }

            if (metadataLoadOptions.ClearCustomDocumentProperties)
            {
                presentation.GetDocument().DocumentProperties.ClearCustomProperties();
            }
        }

        // Returns the same instance it received, so the pipeline neither replaces nor disposes it;
        // options that are not IMetadataLoadOptions leave the document unchanged.
        return presentation;
    }

    IDocument IDocumentProcessor.Transform(IDocument document, ConvertOptions convertOptions, CancellationToken cancellationToken)
    {
        return ClearDocumentProperties(document, convertOptions, cancellationToken);
    }
}
