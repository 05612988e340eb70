/*
 * Converts documents to a requested PDF/A standard or validates them against one, depending on the
 * runtime type of the options. Conversion pairs each input with the output at the same index. It
 * may first move a document to PDF 2.0 when a PDF/A-4 level is requested, then converts and saves
 * the document to a file or stream. Validation reads each input and wraps the validation outcome,
 * the source and the resolved standard in an object result. Both paths load documents through
 * ReadDocument, which applies ValidateStructure during node reconstruction.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class PdfAConverter : IPlugin
    {
        /// <summary>
        /// Null input throws ArgumentException; an unsupported options type throws
        /// InvalidOperationException naming that type.
        /// </summary>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("Parameter cannot be null.", "options");
            }

            if (options is PdfAConvertOptions convertOptions)
            {
                return ProcessConvertOptions(convertOptions);
            }

            if (options is PdfAValidateOptions validateOptions)
            {
                return ProcessValidateOptions(validateOptions);
            }

            throw new InvalidOperationException($"This plugin does not process {options.GetType().FullName} arguments");
        }

        private ResultContainer ProcessConvertOptions(PdfAConvertOptions options)
        {
            // The count check runs before any document is read, so a mismatch fails without
            // opening a file.
            if (options.Inputs.Count != options.Outputs.Count)
            {
                throw new InvalidOperationException("Different number of inputs and outputs");
            }

            var result = new ResultContainer();

            for (var i = 0; i < options.Inputs.Count; i++)
            {
                // The using declaration disposes each document at the end of its loop iteration.
                using var document = ReadDocument(options.Inputs[i]);

                // A failed version upgrade throws and stops the whole batch. Outputs saved for
                // earlier inputs stay written, but the result container is not returned.
                if (!CheckVersion(document, options.PdfAVersion))
                {
                    throw new ConvertException("Error converting document. Operation aborted");
                }

                var convertOptions = options.BuildConversionOptions(document);
                document.Convert(convertOptions);
                var outputDataSource = options.Outputs[i];
                // A data type other than File or Stream saves nothing and adds no result for this
                // input.
                switch (outputDataSource.DataType)
                {
                    case DataType.File:
                    {
                        var outputPath = ((FileDataSource)outputDataSource).Path;
                        document.Save(outputPath);
                        result.ResultCollection.Add(new FileResult(outputPath));
                        break;
                    }

                    case DataType.Stream:
                    {
                        var outputStream = ((StreamDataSource)outputDataSource).Data;
                        document.Save(outputStream);
                        result.ResultCollection.Add(new StreamResult(outputStream));
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Only the PDF/A-4, 4E and 4F levels need a check. Every other level passes without
        /// looking at the document.
        /// </summary>
        private static bool CheckVersion(Document document, PdfAStandardVersion version)
        {
            switch (version)
            {
                case PdfAStandardVersion.PDF_A_4:
                case PdfAStandardVersion.PDF_A_4E:
                case PdfAStandardVersion.PDF_A_4F:
                {
                    // Example: a document at version 1.7 is below 2.0, so it is converted to PDF
                    // 2.0 first. The log output goes to Stream.Null and is discarded, objects that
                    // fail are deleted, and Convert's own boolean becomes the result.
                    if (document.rawDocument.GetVersionNumber() < 2.0)
                    {
                        return document.Convert(Stream.Null, PdfFormat.v_2_0, ConvertErrorAction.Delete);
                    }

                    return true;
                }

                default: return true;
            }
        }

        /// <summary>
        /// Uses only Inputs, so Outputs is ignored and no count check is made. Each input adds one
        /// ObjectResult, in input order.
        /// </summary>
        private ResultContainer ProcessValidateOptions(PdfAValidateOptions options)
        {
            var result = new ResultContainer();

            foreach (var dataSource in options.Inputs)
            {
                using var document = ReadDocument(dataSource);

                var conversionOptions = options.BuildConversionOptions(document);
                var validationResult = document.Validate(conversionOptions);

                // The reported standard comes from the built options' Format, not directly from a
                // version field on the options.
                var pdfAValidationResult = new PdfAValidationResult(dataSource, PdfAOptionsBase.ToStandardVersion(conversionOptions.Format), validationResult);

                result.ResultCollection.Add(new ObjectResult(pdfAValidationResult));
            }

            return result;
        }

        /// <summary>
        /// A file source opens a new read stream, while a stream source returns the caller's Data
        /// stream itself.
        /// </summary>
        private static Stream ReadOneOfDataStreams(IDataSource options)
        {
            DataType dataType = options.DataType;
            switch (dataType)
            {
                case DataType.File:
                {
                    return File.OpenRead(((FileDataSource)options).Path);
                }

                case DataType.Stream:
                {
                    return ((StreamDataSource)options).Data;
                }

                default:
                    throw new ArgumentException("Unexpected DataType");
            }
        }

        /// <summary>
        /// Uses the ValidateStructure flag during node reconstruction, where Optimizer uses
        /// RemoveInvalidCharacters.
        /// </summary>
        private static Document ReadDocument(IDataSource dataSource)
        {
            System.IO.Stream inputStream = ReadOneOfDataStreams(dataSource);
            Document document = new Document(inputStream);
            document.ForceNodeReconstruction(ProcessingFlags.ValidateStructure);
            return document;
        }
    }
}
