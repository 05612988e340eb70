/*
 * Converts input PDFs to a PDF/A format or checks them against one, choosing the operation from
 * the options type. Both paths open each input through GetDocument, which reads from a file path
 * or a caller stream and strips embedded files for PDF/A processing. Each path then builds format
 * settings from the options for that document. Conversion saves each converted document to the
 * output at the same index and records a file or stream result; validation writes nothing and
 * records one validation object per input.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Converter inside Low Code API for PDF to PDF/A validate operation.
    /// </summary>
    public sealed partial class PdfAConverter : IPlugin
    {
        /// <summary>
        /// Executes to perform the PDF/A conversion or validation based on the specified options.
        /// </summary>
        /// <param name="options">An instance of <see cref="IPluginOptions"/> containing the conversion parameters.</param>
        /// <returns>
        /// A <see cref="ResultContainer"/> containing the results of the conversion or validation operation.
        /// </returns>
        /// <exception cref="ArgumentException">Thrown if <paramref name="options"/> is null.</exception>
        /// <exception cref="InvalidOperationException">
        /// Thrown if <paramref name="options"/> is neither an instance of <see cref="PdfAConvertOptions"/> nor <see cref="PdfAValidateOptions"/>.
        /// </exception>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(nameof(options), nameof(options));

            // Convert options are tested before validate options, so an object matching both is
            // converted.
            if (options is PdfAConvertOptions convertOptions)
                return ApplyPdfAConvert(convertOptions);

            if (options is PdfAValidateOptions validateOptions)
                return ApplyPdfAValidate(validateOptions);

            throw new InvalidOperationException("Wrong options type");
        }

        private ResultContainer ApplyPdfAConvert(PdfAConvertOptions options)
        {
            // The count check runs before any document is opened, so a mismatch fails without
            // writing any output. Inputs and outputs are then paired by index.
            if (options.Inputs.Count != options.Outputs.Count)
            {
                throw new InvalidOperationException("The input and output parameters sets must have the same number of entries");
            }
            var result = new ResultContainer();

            for (int i = 0; i < options.Inputs.Count; i++)
            {
                using (Document document = GetDocument(options.Inputs[i]))
                {
                    // A document that fails the version check throws and ends the loop; outputs
                    // already saved for earlier inputs are not undone.
                    if (!HasValidPdfVersion(document, options.PdfAVersion))
                    {
                        throw new DraneZo.ConvertException("The input document has an incorrect PDF standard version that cannot be processed. Please ensure the document is in PDF 1.2 or later.");
                    }

                    // Settings are built per input because BuildConversionOptions receives the
                    // opened document.
                    PdfFormatConversionOptions conversionOptions = options.BuildConversionOptions(document);
                    document.Convert(conversionOptions);

                    var dataSource = options.Outputs[i];

                    // A data type other than File or Stream matches neither case, so that
                    // converted document is neither saved nor given a result entry.
                    switch (dataSource.DataType)
                    {
                        case DataType.File:
                            var path = ((FileDataSource)dataSource).Path;
                            // Saving by path lets the document write the file itself; for a stream
                            // output, the caller's stream is written and passed back in the result
                            // without being closed here.
                            document.Save(path);
                            result.ResultCollection.Add(new FileResult(path));
                            break;
                        case DataType.Stream:
                            var dataSourceStream = ((StreamDataSource)dataSource).Data;
                            document.Save(dataSourceStream);
                            result.ResultCollection.Add(new StreamResult(dataSourceStream));
                            break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Uses only Inputs; Outputs is ignored. Validate reports through its boolean, so a
        /// non-conforming input still produces a result entry rather than an exception.
        /// </summary>
        private ResultContainer ApplyPdfAValidate(PdfAValidateOptions options)
        {
            var result = new ResultContainer();

            IDataSource input = null;
            foreach (var currentInput in options.Inputs)
            {
                input = currentInput;
                using Document document = GetDocument(input);
                var validateOptions = options.BuildConversionOptions(document);

                bool isValid = document.Validate(validateOptions);

                // Records the input, the standard derived from the format of the settings built
                // for that document, and the outcome, in input order.
                PdfAValidationResult validationResult = new PdfAValidationResult(input, PdfAOptionsBase.ToStandardVersion(validateOptions.Format),
                    isValid);
                result.ResultCollection.Add(new ObjectResult(validationResult));
            }

            return result;
        }

        /// <summary>
        /// A File source is opened as a new read-only stream; a Stream source returns the caller's
        /// stream object itself.
        /// </summary>
        private static Stream GetInputStream(IDataSource dataSource)
        {
            switch (dataSource.DataType)
            {
                case DataType.File:
                    return File.OpenRead((((FileDataSource)dataSource).Path));
                case DataType.Stream:
                    return (((StreamDataSource)dataSource).Data);
            }
            throw new ArgumentException("dataSource.DataType");
        }

        private static Document GetDocument(IDataSource input)
        {
            // Opened without a password; embedded files are removed with the PdfAConversion flag
            // before either conversion or validation sees the document.
            Document document = new Document(GetInputStream(input));
            document.RemoveEmbeddedFiles(ProcessingFlags.PdfAConversion);
            return document;
        }
    }
}
