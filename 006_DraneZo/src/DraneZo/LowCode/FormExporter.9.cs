/*
 * Exports the values of selected form fields from one or more PDF files into a delimited text
 * file, writing one line per input document. Process accepts only FormExporterValuesToCsvOptions.
 * ValuesToCsv requires exactly one output, which must be a file data source. Export then opens
 * each input in order and appends its line to that file.
 */
namespace DraneZo.LowCode
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Represents class for exporting form data.
    /// </summary>
    public sealed class FormExporter : IPlugin
    {
        /// <summary>
        /// Process plugin using specified options.
        /// </summary>
        /// <param name="options">Options for processing.</param>
        /// <returns>Result container.</returns>
        /// <exception cref="ArgumentException"><paramref name="options"/> parameter must not be null.</exception>
        /// <exception cref="InvalidOperationException"><paramref name="options"/> must be an instance of <see cref="FormExporterOptions"/>.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(ExceptionMessage.ArgumentNull, nameof(options));

            if (options is FormExporterValuesToCsvOptions exportOptions)
                return ValuesToCsv(exportOptions);

            throw new InvalidOperationException(ExceptionMessage.InvalidPluginOptionsType);
        }

        private ResultContainer ValuesToCsv(FormExporterValuesToCsvOptions options)
        {
            if (!options.HasOneOutput())
                throw new ArgumentException(ExceptionMessage.MustBeOneOutputDataSource);

            if (options.Outputs[0] is FileDataSource)
            {
                var outputPath = ((FileDataSource)options.Outputs[0]).Path;

                Export(options, outputPath);

                return new ResultContainer { ResultCollection = { new FileResult(outputPath) } };
            }

            throw new ArgumentException(ExceptionMessage.UnsupportedOutputDataSource);
        }


        private static void Export(FormExporterValuesToCsvOptions options, string outputPath)
        {
            // The writer opens in append mode, so existing file content is kept and new lines go
            // after it; one writer serves all inputs.
            using (var writer = new StreamWriter(outputPath, true))
            {
                foreach (var input in options.Inputs)
                {
                    StringBuilder builder = new StringBuilder();

                    // Each input is read as a file path, and its document is disposed at the end
                    // of its loop iteration.
                    using var document = new Document((input as FileDataSource).Path);
                    document.TryActivateLicense(DocumentFormat.FormExporter);

                    var selectField = options.GetFieldSelector();
                    var delimeter = options.GetDelimiter();

                    var fields = document.Form.Fields;
                    for (int i = 0; i < fields.Length; i++)
                    {
                        var field = fields[i];
                        if (selectField(field))
                        {
                            // Each value is followed by the delimiter, so for values "a" and "b"
                            // with ',' the builder holds "a,b,".
                            builder.Append(field.Value + delimeter);
                        }
                    }

                    // Drops the trailing delimiter, which is one character, so "a,b," becomes
                    // "a,b"; when no field is selected the builder stays empty and an empty line
                    // is written.
                    if (builder.Length > 0)
                    {
                        builder.Length = builder.Length - 1;
                    }

                    writer.WriteLine(builder);
                }
            }
        }
    }
}
