/*
 * Exports the values of chosen form fields from one or more PDF files into a CSV file, writing one
 * row per input in input order. Process accepts only FormExporterValuesToCsvOptions, and ToCsv
 * checks the inputs and output. ToCsvImpl then opens each input, keeps the fields the selector
 * accepts and joins their values with the delimiter.
 */
namespace DraneZo.LowCode
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Exports PDF field data to another format.
    /// </summary>
    public sealed class FormExporter : IPlugin
    {
        /// <summary>
        /// Converts PDF into another format.
        /// </summary>
        /// <param name="options">Options for processing.</param>
        /// <returns>Container with items of <see cref="DraneZo.LowCode.Result"/>.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new System.ArgumentException(DraneZoLowCode.Resources.GetMessage("ErrorScriptNull"), "options");
            }

            if (options is FormExporterValuesToCsvOptions csvOptions)
            {
                return this.ToCsv(csvOptions);
            }

            throw new InvalidOperationException(DraneZoLowCode.Resources.GetMessage("FormOptionTypeException"));
        }

        private ResultContainer ToCsv(FormExporterValuesToCsvOptions options)
        {
            // Every input must be a file and at least one output must exist; only the first
            // output, which must be a file source, receives the rows.
            if (options.AllInputsAreFiles() && options.Outputs.Count > 0)
            {
                if (options.Outputs[0] is FileDataSource fds)
                {
                    var path = fds.Path;

                    ToCsvImpl(options, path);
                    return new ResultContainer
                    {
                        ResultCollection =
                    {
                        new FileResult(path),
                    },
                    };
                }

                throw new System.ArgumentException(DraneZoLowCode.Resources.GetMessage("InvalidInputUnexisting"));
            }

            throw new System.ArgumentException(DraneZoLowCode.Resources.GetMessage("FormOutputError"));
        }

        private static void ToCsvImpl(FormExporterValuesToCsvOptions options, string path)
        {
            // The writer is opened in append mode, so rows are added after any content the file
            // already holds.
            using (var writer = new StreamWriter(path, true))
            {
                foreach (var input in options.Inputs)
                {
                    var sb = new StringBuilder();
                    // The cast depends on the AllInputsAreFiles check in ToCsv.
                    using (var doc = new Document(((FileDataSource)input).Path))
                    {
                        doc.CheckPdfFile(DocumentOption.ExportPdf);

                        var selectField = options.GetSelectField();
                        var delimeter = options.GetDelimiter();

                        var fields = doc.Form.Fields;
                        for (int i = 0; i < fields.Length; i++)
                        {
                            var field = fields[i];
                            if (selectField(field))
                            {
                                // Every selected value is followed by the delimiter, in field
                                // order within the document.
                                sb.Append(field.Value + delimeter);
                            }
                        }
                    }

                    if (sb.Length > 0)
                    {
                        // Drops the trailing one-character delimiter: values "a" and "b" with ','
                        // build "a,b," and become "a,b"; a document with no selected field leaves
                        // sb empty and writes a blank line.
                        sb.Length -= 1;
                    }

                    writer.WriteLine(sb);
                }
            }
        }
    }
}
