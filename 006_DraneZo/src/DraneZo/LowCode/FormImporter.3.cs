/*
 * Fills PDF form fields from JSON data, pairing each input of a PDF and a JSON source with the
 * output at the same index. Process accepts only JSON importer options. ImportFromJson then opens
 * the JSON and the PDF for each pair, imports the JSON through a form facade, saves, and records a
 * file or stream result. Static helpers resolve each source as a path or a stream and reject any
 * other data type, or a mismatched source class, with ArgumentException.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class FormImporter : IPlugin
    {
        #region Public exposed interface

        /// <summary>
        /// The method to execute form importing logic.
        /// </summary>
        /// <param name="options">The form importing options. Currently supports only <see cref="FormImporterJsonOptions"/> instances.</param>
        /// <returns>Returns <see cref="ResultContainer"/> instance with single <see cref="DocumentResult"/> inside the collection.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="options"/> is null</exception>
        /// <exception cref="InvalidOperationException">Provided <paramref name="options"/> instance is not recognizable.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            // Only FormImporterJsonOptions is recognised; any other options type ends in
            // InvalidOperationException.
            if (options is FormImporterJsonOptions typedOptions)
            {
                return ImportFromJson(typedOptions);
            }

            throw new InvalidOperationException();
        }

        #endregion Public exposed interface

        #region Private supplementary logic

        private ResultContainer ImportFromJson(FormImporterJsonOptions options)
        {
            // Inputs and outputs are matched by position, so the counts must agree. With none of
            // either, the loop does nothing and an empty container is returned.
            if (options.Inputs.Count != options.Outputs.Count)
            {
                throw new InvalidOperationException("The amount of inputs and the amount of output must be equal.");
            }

            ResultContainer result = new ResultContainer();
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                FormJsonImportSource input = options.Inputs[i];
                IDataSource output = options.Outputs[i];
                // The JSON stream is obtained before the try block, so if opening it fails there
                // is nothing to release.
                Stream jsonStream = GetJsonStream(input.JsonSource);
                // Only a stream opened here from a file path is disposed; a caller-supplied stream
                // stays open and is the caller's to close.
                bool allowToDisposeJsonStream = input.JsonSource.DataType == DataType.File;
                try
                {
                    using (Document document = GetDocument(input.PdfSource))
                    using (Facades.Form form = new Facades.Form(document))
                    {
                        document.TraceMessage(ConversionMode2.VariableDeclaration);
                        // Rewinding lets a caller stream that was already read, or one shared by
                        // several inputs, be imported from its start. This requires a seekable
                        // stream.
                        jsonStream.Position = 0;
                        form.ImportJson(jsonStream);
                        SaveForm(form, output);
                    }

                    // Reached only when the import and save did not throw, so a failed pair adds
                    // no entry and ends the loop.
                    DocumentAdded(output, result);
                }
                finally
                {
                    if (allowToDisposeJsonStream)
                    {
                        jsonStream.Dispose();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a new read stream for a file source, or the caller's own stream for a stream
        /// source. A null source, a data type other than File or Stream, or a class that does not
        /// match the declared type all throw.
        /// </summary>
        private static Stream GetJsonStream(IDataSource jsonSource)
        {
            if (jsonSource == null)
            {
                throw new ArgumentNullException(nameof(jsonSource));
            }

            if (jsonSource.DataType == DataType.File)
            {
                if (!(jsonSource is FileDataSource fileSource))
                {
                    throw new ArgumentException();
                }

                return File.OpenRead(fileSource.Path);
            }

            if (jsonSource.DataType == DataType.Stream)
            {
                if (!(jsonSource is StreamDataSource streamSource))
                {
                    throw new ArgumentException();
                }

                return streamSource.Data;
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// Opens the PDF from a path or the caller's stream, with the same checks as GetJsonStream.
        /// </summary>
        private static Document GetDocument(IDataSource pdfSource)
        {
            if (pdfSource == null)
            {
                throw new ArgumentNullException(nameof(pdfSource));
            }

            if (pdfSource.DataType == DataType.File)
            {
                if (!(pdfSource is FileDataSource fileSource))
                {
                    throw new ArgumentException();
                }

                return new Document(fileSource.Path);
            }

            if (pdfSource.DataType == DataType.Stream)
            {
                if (!(pdfSource is StreamDataSource streamSource))
                {
                    throw new ArgumentException();
                }

                return new Document(streamSource.Data);
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// Writes the filled form to the output path or stream with the same type checks; an
        /// unrecognised data type throws before anything is saved.
        /// </summary>
        private static void SaveForm(Facades.Form form, IDataSource outputDataSource)
        {
            if (outputDataSource == null)
            {
                throw new ArgumentNullException(nameof(outputDataSource));
            }

            if (outputDataSource.DataType == DataType.File)
            {
                if (!(outputDataSource is FileDataSource fileSource))
                {
                    throw new ArgumentException();
                }

                form.Save(fileSource.Path);
                return;
            }

            if (outputDataSource.DataType == DataType.Stream)
            {
                if (!(outputDataSource is StreamDataSource streamSource))
                {
                    throw new ArgumentException();
                }

                form.Save(streamSource.Data);
                return;
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// Any data type other than File is treated as a stream here. SaveForm has already rejected
        /// other types, so in practice this branch only sees Stream outputs.
        /// </summary>
        private static void DocumentAdded(IDataSource output, ResultContainer container)
        {
            if (output == null)
            {
                throw new ArgumentNullException(nameof(output));
            }

            if (output.DataType == DataType.File)
            {
                if (!(output is FileDataSource fileDataSource))
                {
                    throw new ArgumentException();
                }

                container.ResultCollection.Add(new FileResult(fileDataSource.Path));
            }
            else
            {
                if (!(output is StreamDataSource streamDataSource))
                {
                    throw new ArgumentException();
                }

                container.ResultCollection.Add(new StreamResult(streamDataSource.Data));
            }
        }

        #endregion Private supplementary logic
    }
}
