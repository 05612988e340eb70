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
    private int depth;
    private int stepCount;

    internal IEnumerable<ConversionResult> Convert(ConvertRequestBuilder request, Func<ConvertContext, QuavaLioptions> getQuavaLioptions, ConverterSettings settings, CancellationToken cancellationToken)
    {
        object[] arguments = new object[5];
        arguments[0] = this;
        arguments[1] = request;
        arguments[2] = getQuavaLioptions;
        arguments[3] = settings;
        arguments[4] = cancellationToken;
        return (IEnumerable<ConversionResult>)ResourceLoader.AcquireLoader().Invoke(ResourceLoader.GetResourceStream(), "", arguments);
    }

    private ConversionResult ConvertCore(ConvertRequestBuilder request, IDocument document, QuavaLioptions options, ConverterSettings settings, CancellationToken cancellationToken)
    {
        var processContext = new ProcessContext();
        processContext.settings = settings;
        ConversionResult convertStep;

        try
        {
            EnterStep();
            request.WithOffset(depth).WithLength(stepCount);
            processContext.settings.Logger.Trace($"Started converting {request.Name()}");

            var resolver = new ConversionTargetResolver();
            var router = new ConversionRouter(processContext.settings, resolver);

            var outputFileType = options != null ? options.Format : FileType.Unknown;

            var converter = router.GetConverter(document.GetPageCount2(), outputFileType);

            converter.SetProgressCallback(processContext.OnPageConverted);

            processContext.settings.Logger.Trace($"Get converter");

            var resultDocument = converter.ConvertDocument(document, options, cancellationToken);

            processContext.settings.Logger.Trace($"Conversion finished");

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
            processContext.settings.Logger.Trace($"Conversion canceled");
            convertStep = null;
        }

        return convertStep;
    }

    private IEnumerable<ConversionResult> ConvertStream(ConvertRequestBuilder request, IDocument document, bool isDocumentFromLoadStep, Func<ConvertContext, QuavaLioptions> getQuavaLioptions, ConverterSettings settings, CancellationToken cancellationToken)
    {
        return new ConversionEnumerator(-2)
        {
            pipeline = this,
            request = request,
            document = document,
            isDocumentFromLoadStep = isDocumentFromLoadStep,
            getQuavaLioptions = getQuavaLioptions,
            settings = settings,
            cancellationToken = cancellationToken
        };
    }

    private static void ValidateOptions(QuavaLioptions quavaLioptions)
    {
        if (quavaLioptions == null || quavaLioptions is NoQuavaLioptions)
            return;

        if (quavaLioptions.Format == FileType.Unknown)
            throw new InvalidQuavaLioptionsException($"{nameof(quavaLioptions.Format)} field should have a value");

        if (quavaLioptions is IPagedQuavaLioptions pagedQuavaLioptions)
        {
            if (pagedQuavaLioptions.PagesCount <= 0)
                throw new InvalidQuavaLioptionsException($"{nameof(pagedQuavaLioptions.PagesCount)} field should be greater than zero");

            if (pagedQuavaLioptions.PageNumber <= 0)
                throw new InvalidQuavaLioptionsException($"{nameof(pagedQuavaLioptions.PageNumber)} field should be greater than zero");
        }

        if (quavaLioptions is IPageRangedQuavaLioptions pageRangedQuavaLioptions)
            if (pageRangedQuavaLioptions.Pages == null)
                throw new InvalidQuavaLioptionsException($"{nameof(pageRangedQuavaLioptions.Pages)} field can not be null");
    }

    private bool CanDescend(ConvertRequestBuilder request)
    {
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
