/*
 * Converts one loaded document by asking a router for a converter, chosen from the document's page
 * count and the requested output format, and then wrapping the outcome in a result object. Convert
 * hands all of its arguments to a loader. ConvertStream returns a lazy enumerator that carries the
 * pipeline and the request, and ConvertCore performs a single conversion. The depth and stepCount
 * fields persist across calls on one instance: CanDescend compares depth with the container load
 * options, and each ConvertCore call raises stepCount before stamping both values onto the
 * request.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Represents a converter which is a facade for all underlying converters of files.
/// </summary>
internal sealed partial class ConversionPipeline
{
    /// <summary>
    /// Nesting level that CanDescend compares with IDocumentsContainerLoadOptions.Depth; only
    /// EnterDepth raises it.
    /// </summary>
    private int depth;
    /// <summary>
    /// Counts ConvertCore calls on this instance, and the value after incrementing becomes the
    /// request length.
    /// </summary>
    private int stepCount;

    internal IEnumerable<ConversionResult> Convert(ConvertRequestBuilder request, Func<ConvertContext, ConvertOptions> getConvertOptions, ConverterSettings settings, CancellationToken cancellationToken)
    {
        // Packs the pipeline itself and the four arguments in a fixed order into one array, then
        // passes it to the loader from ResourceLoader together with its resource stream. The
        // returned object is cast to the result sequence, and that cast throws
        // InvalidCastException if the object is of another type.
        object[] arguments = new object[5];
        arguments[0] = this;
        arguments[1] = request;
        arguments[2] = getConvertOptions;
        arguments[3] = settings;
        arguments[4] = cancellationToken;
        return (IEnumerable<ConversionResult>)ResourceLoader.AcquireLoader().Invoke(ResourceLoader.GetResourceStream(), "", arguments);
    }

    private ConversionResult ConvertCore(ConvertRequestBuilder request, IDocument document, ConvertOptions options, ConverterSettings settings, CancellationToken cancellationToken)
    {
        // A new context for each call holds the settings and is the target of the page progress
        // callback.
        var processContext = new ProcessContext();
        processContext.settings = settings;
        ConversionResult convertStep;

        try
        {
            // The increment comes first, so the first call stamps a length of 1; for example,
            // depth 0 and stepCount 1 give WithOffset(0).WithLength(1).
            EnterStep();
            request.WithOffset(depth).WithLength(stepCount);
            processContext.settings.Logger.Trace($"Started converting {request.Name()}");

            var resolver = new ConversionTargetResolver();
            var router = new ConversionRouter(processContext.settings, resolver);

            // Null options fall back to FileType.Unknown, which is what the router then receives
            // as the target.
            var outputFileType = options != null ? options.Format : FileType.Unknown;

            var converter = router.GetConverter(document.GetPageCount2(), outputFileType);

            // The callback is attached before ConvertDocument runs, so page progress from that run
            // reaches the context.
            converter.SetProgressCallback(processContext.OnPageConverted);

            processContext.settings.Logger.Trace($"Get converter");

            var resultDocument = converter.ConvertDocument(document, options, cancellationToken);

            processContext.settings.Logger.Trace($"Conversion finished");

            // This is a reference check, not a content check: if the converter returned the very
            // same instance, the result is wrapped as ConvertTask, and otherwise as ConvertTask2.
            if (ReferenceEquals(document, resultDocument))
            {
                convertStep = new ConvertTask(request, resultDocument, options);
            }
            else
            {
                convertStep = new ConvertTask2(request, resultDocument, options);
            }
        }
        catch (OperationCanceledException)
        {
            // Only cancellation is caught here; it is logged and yields a null result, while any
            // other exception propagates to the caller.
            processContext.settings.Logger.Trace($"Conversion canceled");
            convertStep = null;
        }

        return convertStep;
    }

    private IEnumerable<ConversionResult> ConvertStream(ConvertRequestBuilder request, IDocument document, bool isDocumentFromLoadStep, Func<ConvertContext, ConvertOptions> getConvertOptions, ConverterSettings settings, CancellationToken cancellationToken)
    {
        // No conversion happens here. The enumerator only stores the pipeline and the arguments,
        // and it runs when iterated.
        return new ConversionEnumerator(-2)
        {
            pipeline = this,
            request = request,
            document = document,
            isDocumentFromLoadStep = isDocumentFromLoadStep,
            getConvertOptions = getConvertOptions,
            settings = settings,
            cancellationToken = cancellationToken
        };
    }

    /// <summary>
    /// Null options and NoConvertOptions pass without checks. Otherwise Format must be set, paged
    /// options need PagesCount and PageNumber of at least 1, and page-ranged options need a
    /// non-null Pages. The first rule that fails throws InvalidConvertOptionsException.
    /// </summary>
    private static void ValidateOptions(ConvertOptions convertOptions)
    {
        if (convertOptions == null || convertOptions is NoConvertOptions)
            return;

        if (convertOptions.Format == FileType.Unknown)
            throw new InvalidConvertOptionsException($"{nameof(convertOptions.Format)} field should have a value");

        if (convertOptions is IPagedConvertOptions pagedConvertOptions)
        {
            if (pagedConvertOptions.PagesCount <= 0)
                throw new InvalidConvertOptionsException($"{nameof(pagedConvertOptions.PagesCount)} field should be greater than zero");

            if (pagedConvertOptions.PageNumber <= 0)
                throw new InvalidConvertOptionsException($"{nameof(pagedConvertOptions.PageNumber)} field should be greater than zero");
        }

        if (convertOptions is IPageRangedConvertOptions pageRangedConvertOptions)
            if (pageRangedConvertOptions.Pages == null)
                throw new InvalidConvertOptionsException($"{nameof(pageRangedConvertOptions.Pages)} field can not be null");
    }

    private bool CanDescend(ConvertRequestBuilder request)
    {
        // Returns true only for container load options whose Depth does not exceed the current
        // depth. With Depth 2, a depth of 2 gives true and a depth of 1 gives false, and any other
        // kind of load options gives false.
        return request.LoadOptions() is IDocumentsContainerLoadOptions documentsContainerLoadOptions && !(documentsContainerLoadOptions.Depth > depth);
    }

    private void EnterDepth()
    {
        depth += 1;
    }

    private void EnterStep()
    {
        stepCount += 1;
    }

    private sealed partial class ProcessContext
    {
        public ConverterSettings settings;
    }
}
