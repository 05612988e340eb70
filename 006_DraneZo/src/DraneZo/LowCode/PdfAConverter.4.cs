/*
 * Takes a PDF/A options object and either converts or validates its inputs, collecting results
 * into a ResultContainer. Conversion pairs inputs and outputs by index. Each input is opened as a
 * document in PDF/A processing mode and checked against version preconditions. Options built from
 * the options object are then applied, and the document is saved to the matching file or stream.
 * Validation opens each input the same way and wraps a PdfAValidationResult in an ObjectResult.
 */
using System;
using System.IO;

namespace DraneZo.LowCode;

/// <summary>
/// Plugin for executing PDF/A conversion and PDF/A conversion validation operations.
/// </summary>
public sealed class PdfAConverter : IPlugin
{
    /// <summary>
    /// Apply PDF/A configured operation. To configure operation use <see cref="PdfAOptionsBase"/> descendants.
    /// </summary>
    /// <param name="options">
    /// Options for PDF/A operation configuration.
    /// </param>
    /// <returns>
    /// Container with results of operations.
    /// </returns>
    public ResultContainer Process(IPluginOptions options)
    {
        if (options == null)
            throw new ArgumentException("Argument is null", nameof(options));

        if ((options as PdfAConvertOptions) is { } convertOptions)
            return Convert(convertOptions);

        if ((options as PdfAValidateOptions) is { } validateOptions)
            return Validate(validateOptions);

        throw new InvalidOperationException("Can't process options of such type");
    }

    private ResultContainer Convert(PdfAConvertOptions convertOpts)
    {
        // Output i receives converted input i, so the counts must match. For example, 3 inputs and
        // 2 outputs throws before any document is opened.
        if (convertOpts.Inputs.Count != convertOpts.Outputs.Count)
            throw new InvalidOperationException("Inputs and outputs should be of an equal length");

        var result = new ResultContainer();

        for (int index = 0; index < convertOpts.Inputs.Count; index++)
        {
            // The using declaration disposes the document at the end of each iteration, so only
            // one input document is open at a time.
            using var doc = OpenDocument(convertOpts.Inputs[index]);

            if (!ValidatePreconditions(doc, convertOpts.PdfAVersion))
                throw new ConvertException("Pdf/A precondition check failed");

            var preparedOptions = convertOpts.BuildConversionOptions(doc);

            doc.Convert(preparedOptions);

            var dataSource = convertOpts.Outputs[index];

            switch (dataSource.DataType)
            {
                // An output whose DataType is neither File nor Stream is skipped, and no result is
                // added for that input.
                case DataType.File:
                {
                    var path = ((FileDataSource)dataSource).Path;

                    doc.Save(path);

                    result.ResultCollection.Add(new FileResult(path));
                }
                    break;
                case DataType.Stream:
                {
                    var stream = ((StreamDataSource)dataSource).Data;

                    doc.Save(stream);

                    result.ResultCollection.Add(new StreamResult(stream));
                }
                    break;
            }
        }

        return result;
    }

    private static bool ValidatePreconditions(Document document, PdfAStandardVersion versionToValidate)
    {
        switch (versionToValidate)
        {
            case PdfAStandardVersion.PDF_A_4:
            case PdfAStandardVersion.PDF_A_4E:
            case PdfAStandardVersion.PDF_A_4F:
            {
                // For PDF/A-4 targets, a document below PDF 2.0 is first converted to PDF 2.0,
                // with errors handled by deletion, and that call's result decides the check. For
                // example, version 1.7 triggers the conversion, while 2.0 returns true directly.
                if (document.EngineDocument.GetPdfVersion() < 2d)
                    return document.Convert(Stream.Null, PdfFormat.v_2_0, ConvertErrorAction.Delete);
                else
                    return true;
            }
        }

        // All other targets, including Undefined, pass without a check.
        return true;
    }

    private ResultContainer Validate(PdfAValidateOptions validateOpts)
    {
        var result = new ResultContainer();

        foreach (var inputDataSource in validateOpts.Inputs)
        {
            using var doc = OpenDocument(inputDataSource);

            var opts  = validateOpts.BuildConversionOptions(doc);
            var valid = doc.Validate(opts);

            // The version comes from opts.Format, so in auto-detect mode it is the detected format
            // or the PDF/A-1B fallback, never Undefined.
            var validationResult = new PdfAValidationResult(inputDataSource, PdfAOptionsBase.ToStandardVersion(opts.Format), valid);

            result.ResultCollection.Add(new ObjectResult(validationResult));
        }

        return result;
    }

    private static Stream GetStream(IDataSource dataSource)
    {
        switch (dataSource.DataType)
        {
            case DataType.File:
                // File sources are opened read-only here, while stream sources are returned as
                // given.
                return File.OpenRead(((FileDataSource)dataSource).Path);
            case DataType.Stream:
                return ((StreamDataSource)dataSource).Data;
        }

        throw new ArgumentException("Unknown Data Type");
    }

    private static Document OpenDocument(IDataSource dataSource)
    {
        var source = dataSource;

        var document = new Document(GetStream(source));
        document.InitOptions(ConversionMode2.PdfAProcessing);

        return document;
    }
}
