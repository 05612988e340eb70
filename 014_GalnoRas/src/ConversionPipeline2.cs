/*
 * Runs a document through three ordered stages of processors supplied by subclasses, feeding each
 * stage's output into the next. A shared counter is reset on every ConvertDocument call and
 * advanced after every step. Each advance is reported, together with the total step count, through
 * the optional progress callback. Intermediate documents that a step replaces are disposed as the
 * chain moves on.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.Options.Convert;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

internal abstract class ConversionPipeline2
{
    private Action<int, int> _progressCallback;

    private readonly ConverterSettings _converterSettings;

    private int _progress;
    private int _maximumProgress;

    protected ConversionPipeline2(ConverterSettings converterSettings)
    {
        _converterSettings = converterSettings;
    }

    public Action<int, int> GetProgressCallback()
    {
        return _progressCallback;
    }

    public void SetProgressCallback(Action<int, int> progressCallback)
    {
        _progressCallback = progressCallback;
    }

    protected ConverterSettings GetSettings()
    {
        return _converterSettings;
    }

    protected abstract IEnumerable<ConversionStep> GetFirstSteps();

    protected abstract IEnumerable<ContentSegment> GetSecondSteps();

    protected abstract IEnumerable<ConversionHandler> GetThirdSteps();

    /// <summary>
    /// Applies the processors in order and returns the last result; an empty array returns the
    /// input untouched and reports no progress.
    /// </summary>
    private IDocument ConvertOne(IDocumentProcessor[] prefactories, IDocument y, ConvertOptions options, CancellationToken cancellationToken)
    {
        if (prefactories.Length == 0)
        {
            return y;
        }

        var currentDocument = y;

        foreach (var prefactory in prefactories)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var result = prefactory.Transform(currentDocument, options, cancellationToken);
            if (result == null)
            {
                throw new InvalidOperationException("Result of page to page conversion must not be null");
            }

            // Disposes the document a step replaced, including the caller's original input if the
            // first step returns a new object; a step that returns its own input keeps it alive,
            // and archive documents are never disposed here.
            if (!ReferenceEquals(currentDocument, result) && !(currentDocument is IArchiveDocument))
            {
                currentDocument.Dispose();
            }
            currentDocument = result;

            _progress++;
            GetProgressCallback()?.Invoke(_progress, _maximumProgress);
        }

        return currentDocument;
    }

    public virtual IDocument ConvertDocument(IDocument document, ConvertOptions options, CancellationToken cancellationToken)
    {
        var prefactories = GetFirstSteps().ToArray();
        var transformers = GetSecondSteps().ToArray();
        var formats = GetThirdSteps().ToArray();

        _progress = 0;
        // Example: 2 first, 1 second and 3 third steps give a total of 6, so the callback sees (1,
        // 6) through (6, 6).
        _maximumProgress = prefactories.Length + transformers.Length + formats.Length;

        var y = document;
        y = ConvertOne(prefactories, y, options, cancellationToken);
        y = ConvertOne(transformers, y, options, cancellationToken);
        y = ConvertOne(formats, y, options, cancellationToken);

        return y;
    }
}
