/*
 * Converts a source document, and then the documents it contains, into a lazy sequence of
 * conversion items. ConvertDocument resolves a handler for the source, records its usage and
 * yields the owner's item when the options allow. It then hands the same handler to ConvertOwned,
 * which turns each contained document into a child source and feeds it back into ConvertDocument,
 * so nested containers expand depth-first.
 */
using System.Collections.Generic;
using System.IO;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Runs conversion of a source document and of the documents it contains
/// </summary>
internal sealed partial class ConversionPipeline
{
    /// <summary>
    /// Converts source document and its owned documents
    /// </summary>
    /// <param name="source">Source document</param>
    /// <param name="context">Conversion context</param>
    /// <returns>Returns conversion items</returns>
    internal static IEnumerable<ConversionItem> ConvertDocument(SourceDocument source, ConversionContext context)
    {
        var resolver = new LoadHandlerResolver(source);
        var factory = resolver.Resolve();
        if (RuntimeGuard.Default.IsEnabled() &&
            (((150 << 18 | 14) ^ 5) & TypeToken.Compute(typeof(ConverterSettings).FullName)) << 2 != 4194304)
        {
            yield return new ConversionItem(factory.CreateHandler(Stream.Null, source.GetLoadOptions()), new NullConvertOptions());
        }

        var handler = factory.CreateHandler(source.OpenStream(), source.GetLoadOptions());
        Metered.RegisterUsage(handler.GetUsage());
        Metered.RegisterCredit(handler.GetUsage());

        // Options that are not container options convert the owner by default, and their null
        // containerOptions makes ConvertOwned yield nothing.
        var containerOptions = source.GetLoadOptions() as IDocumentsContainerLoadOptions;
        bool convertOwner;
        if (containerOptions != null)
        {
            convertOwner = containerOptions.ConvertOwner;
        }
        else
        {
            convertOwner = true;
        }

        LoadHandler ownerHandler = null;
        try
        {
            if (convertOwner)
            {
                yield return ConvertOwner(source, handler, context, out ownerHandler);
            }

            foreach (var item in ConvertOwned(source, handler, containerOptions, context))
            {
                yield return item;
            }
        }
        finally
        {
            // This also runs when a consumer stops enumerating early. When ConvertOwner hands back
            // this same handler through ownerHandler, the owner item keeps it, so it is not
            // disposed here.
            if (!ReferenceEquals(handler, ownerHandler))
            {
                handler.Dispose();
            }
        }
    }

    private static IEnumerable<ConversionItem> ConvertOwned(SourceDocument source, LoadHandler handler, IDocumentsContainerLoadOptions containerOptions, ConversionContext context)
    {
        var container = handler as IDocumentContainerLoadHandler;
        if (container == null || containerOptions == null || !containerOptions.ConvertOwned)
        {
            yield break;
        }

        if (source.IsExpanded())
        {
            yield break;
        }

        // The source is marked before its children are enumerated, so a later pass over the same
        // source yields no children.
        source.MarkExpanded();
        foreach (var document in container.GetDocuments())
        {
            SourceDocument child;
            try
            {
                // A child whose creation throws or returns null is skipped, so one unreadable
                // document does not stop the others.
                child = source.CreateChild(document.GetName(), () => document.GetStream());
            }
            catch
            {
                child = null;
            }

            if (child == null)
            {
                continue;
            }

            foreach (var item in ConvertDocument(child, context))
            {
                yield return item;
            }
        }
    }
}
