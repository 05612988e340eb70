/*
 * Fills the interactive forms of one or more PDFs from JSON data, pairing the i-th input (a PDF
 * source plus a JSON source) with the i-th output. FormImport loops over the pairs. For each pair
 * it gets the JSON stream, opens the PDF through OpenDocument, imports the JSON via the Facades
 * Form wrapper, writes through SavePdf and then records the output with AddToResultContainer.
 * GetJsonStream, OpenDocument and SavePdf each accept only a FileDataSource with DataType.File or
 * a StreamDataSource with DataType.Stream, and throw ArgumentException with the shared message for
 * anything else.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides methods to import form field data from JSON into a PDF document's interactive form.
    /// </summary>
    public sealed class FormImporter : IPlugin
    {
        /// <summary>
        /// Shared by every ArgumentException in this class; it is computed by calling
        /// StringTable2.GetString2 on each access, since the property has a getter body and no
        /// backing field.
        /// </summary>
        private static string ExpectedDataSourceMessage => StringTable2.GetString2(-1500199676);

        /// <inheritdoc cref="IPlugin.Process"/>
        /// <exception cref="InvalidOperationException">Options are not expected.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            // Unlike FormFlattener, a null options object raises ArgumentNullException here.
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            switch (options)
            {
                case FormImporterJsonOptions jsonOptions:
                    return FormImport(jsonOptions);
            }

            throw new InvalidOperationException($"Unexpected options type: {options.GetType().FullName}.");
        }

        private ResultContainer FormImport(FormImporterJsonOptions options)
        {
            // Inputs and outputs are paired by index, so the counts must match; two inputs with
            // one output fail here before any source is opened.
            if (options.Inputs.Count != options.Outputs.Count)
            {
                throw new InvalidOperationException("Expecting the same numbers of inputs and outputs receives in special options.");
            }

            var resultContainer = new ResultContainer();
            for (var i = 0; i < options.Inputs.Count; i++)
            {
                var jsonImportSrc = options.Inputs[i];
                var outDataSrc = options.Outputs[i];
                var jsonStream = GetJsonStream(jsonImportSrc.JsonSource);
                // Only a stream this method opened from a file is disposed; a caller-supplied
                // stream stays open for the caller.
                var needToDisposeJsonStream = jsonImportSrc.JsonSource.DataType == DataType.File;

                try
                {
                    // If opening the PDF throws, the finally block still closes a file-backed JSON
                    // stream.
                    using var doc = OpenDocument(jsonImportSrc.PdfSource);
                    using var pdfForm = new DraneZo.Facades.Form(doc);
                    doc.FreeMemory(CacheEntry.FormImporter);

                    // Rewinds in case the caller's stream was left at its end after being written;
                    // this requires a seekable stream.
                    jsonStream.Position = 0;
                    pdfForm.ImportJson(jsonStream);

                    SavePdf(pdfForm, outDataSrc);
                }
                finally
                {
                    if (needToDisposeJsonStream)
                    {
                        jsonStream.Dispose();
                    }
                }

                // Reached only when the import and save succeeded. A failing pair adds no result
                // and its exception ends the whole loop, while outputs of earlier pairs have
                // already been written.
                AddToResultContainer(outDataSrc, resultContainer);
            }

            return resultContainer;
        }

        private static Stream GetJsonStream(IDataSource jsonSource)
        {
            if (jsonSource == null)
            {
                throw new ArgumentNullException(nameof(jsonSource));
            }

            if (jsonSource.DataType == DataType.File)
            {
                var fileDataSource = jsonSource as FileDataSource ?? throw new ArgumentException(ExpectedDataSourceMessage, nameof(jsonSource));
                // The returned file stream is owned by FormImport, which disposes it because the
                // DataType is File.
                return File.OpenRead(fileDataSource.Path);
            }

            if (jsonSource.DataType == DataType.Stream)
            {
                var streamDataSource = jsonSource as StreamDataSource ?? throw new ArgumentException(ExpectedDataSourceMessage, nameof(jsonSource));
                // The caller's stream object is returned directly, not copied.
                return streamDataSource.Data;
            }

            throw new ArgumentException(ExpectedDataSourceMessage, nameof(jsonSource));
        }

        private static Document OpenDocument(IDataSource pdfSource)
        {
            if (pdfSource == null)
            {
                throw new ArgumentNullException(nameof(pdfSource));
            }

            if (pdfSource.DataType == DataType.File)
            {
                var fileDataSource = pdfSource as FileDataSource ?? throw new ArgumentException(ExpectedDataSourceMessage, nameof(pdfSource));
                return new Document(fileDataSource.Path);
            }

            if (pdfSource.DataType == DataType.Stream)
            {
                var streamDataSource = pdfSource as StreamDataSource ?? throw new ArgumentException(ExpectedDataSourceMessage, nameof(pdfSource));
                return new Document(streamDataSource.Data);
            }

            throw new ArgumentException(ExpectedDataSourceMessage, nameof(pdfSource));
        }

        private static void SavePdf(DraneZo.Facades.Form pdfForm, IDataSource outputDataSource)
        {
            if (outputDataSource == null)
            {
                throw new ArgumentNullException(nameof(outputDataSource));
            }

            if (outputDataSource.DataType == DataType.File)
            {
                var fileDataSource = outputDataSource as FileDataSource ?? throw new ArgumentException(ExpectedDataSourceMessage, nameof(outputDataSource));
                pdfForm.Save(fileDataSource.Path);
                return;
            }

            if (outputDataSource.DataType == DataType.Stream)
            {
                var streamDataSource = outputDataSource as StreamDataSource ?? throw new ArgumentException(ExpectedDataSourceMessage, nameof(outputDataSource));
                // The PDF is written into the caller's stream, which is not disposed here.
                pdfForm.Save(streamDataSource.Data);
                return;
            }

            throw new ArgumentException(ExpectedDataSourceMessage, nameof(outputDataSource));
        }

        private static void AddToResultContainer(IDataSource? outputDataSource, ResultContainer resultContainer)
        {
            if (outputDataSource == null)
            {
                throw new ArgumentNullException(nameof(outputDataSource));
            }

            if (outputDataSource.DataType == DataType.File)
            {
                var fileDataSource = outputDataSource as FileDataSource ?? throw new ArgumentException(ExpectedDataSourceMessage, nameof(outputDataSource));
                resultContainer.ResultCollection.Add(new FileResult(fileDataSource.Path));
                return;
            }

            // Stream outputs are matched by type alone, and the result wraps the same stream
            // object the PDF was just saved into.
            if (outputDataSource is StreamDataSource streamDataSource)
            {
                resultContainer.ResultCollection.Add(new StreamResult(streamDataSource.Data));
                return;
            }

            throw new ArgumentException(ExpectedDataSourceMessage, nameof(outputDataSource));
        }
    }
}
