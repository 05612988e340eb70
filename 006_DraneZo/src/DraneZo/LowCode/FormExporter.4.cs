/*
 * Exports form field values from one or more input files into a delimited text file. Process
 * accepts only values-to-CSV options. The export needs every input to be a file and at least one
 * output, and the first output must be a file path. Each input document adds one line, built from
 * the values of the fields its selector accepts.
 */
using System;
using System.IO;
using System.Text;

namespace DraneZo.LowCode
{
    public sealed class FormExporter : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            // Null options raise ArgumentException, and any options type other than values-to-CSV
            // raises InvalidOperationException.
            if (options == null) throw new ArgumentException(StringDecryptor.Decrypt(-1480430675), StringDecryptor.Decrypt(-1480143359));

            FormExporterValuesToCsvOptions? valuesToCsvOptions = options as FormExporterValuesToCsvOptions;
            if (valuesToCsvOptions != null)
            {
                return ExportValuesToCsv(valuesToCsvOptions);
            }
            throw new InvalidOperationException(StringDecryptor.Decrypt(-1480143724));
        }
        private ResultContainer ExportValuesToCsv(FormExporterValuesToCsvOptions options)
        {
            // If any input is not a file or no output is given, the ArgumentException at the end
            // is thrown.
            if (options.AllInputsAreFiles() && options.Outputs.Count > 0)
            {
                FileDataSource? output = options.Outputs[0] as FileDataSource;
                if (output != null)
                {
                    string file = output.Path;
                    WriteValuesToCsv(options, file);
                    return new ResultContainer { ResultCollection = { new FileResult(file) } };
                }
                throw new ArgumentException(StringDecryptor.Decrypt(-1480142924));
            }
            throw new ArgumentException(StringDecryptor.Decrypt(-1480143350));
        }
        private static void WriteValuesToCsv(FormExporterValuesToCsvOptions options, string file)
        {
            StringBuilder line;
            // The writer opens the file in append mode, so earlier content is kept and each run
            // adds its lines after it.
            using (StreamWriter w = new StreamWriter(file, true))
            {
                foreach(IDataSource dataSource in options.Inputs)
                {
                    line = new StringBuilder();

                    using Document document = new Document((dataSource as FileDataSource).Path);
                    // The using declaration above disposes the document at the end of each loop
                    // pass, before the next input is opened.
                    document.SetProcessingFlags(ProcessingFlags.FormExporter);
                    var select = options.GetFieldSelector();
                    char delim = options.GetDelimiter();
                    var fields = document.Form.Fields;
                    foreach (var field in fields)
                    {
                        if (select(field))
                        {
                            // Each accepted value is followed by the delimiter, so values a and b
                            // with ',' give "a,b,".
                            line.Append(field.Value + delim.ToString());
                        }
                    }
                    // Drops the trailing delimiter, turning "a,b," into "a,b"; when no field is
                    // accepted the line stays empty, and an empty line is still written.
                    if (line.Length > 0) line.Length -= 1;
                    w.WriteLine(line);
                } 
            }
        }
    }
}
