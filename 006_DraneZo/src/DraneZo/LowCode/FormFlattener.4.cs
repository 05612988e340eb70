/*
 * Flattens the fields of a PDF form read from a file, so they become fixed page content, and
 * writes the result to a file. The public Process checks that it received FormFlattenerOptions and
 * hands them to a private overload. That overload flattens either every field or only those a
 * SelectField predicate accepts, then removes field icons and saves. Only a file input and, when
 * one is given, a file output are accepted; other kinds end in an ArgumentException.
 */
using DraneZo.Forms;
using System;
using System.IO;



namespace DraneZo.LowCode
{
    /// <summary>
    /// Makes interactive form fields non-editable by embedding what is visible on the page.
    /// </summary>
    public sealed class FormFlattener : IPlugin
    {
        /// <inheritdoc />
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new System.ArgumentException(StringDecryptor.GetString(-1480430675), StringDecryptor.GetString(-1480143213));
            }

            FormFlattenerOptions formFlattenerOptions = options as FormFlattenerOptions;
            if (formFlattenerOptions != null)
            {
                return Process(formFlattenerOptions);
            }

            throw new InvalidOperationException(StringDecryptor.GetString(-1480143724));
        }

        private ResultContainer Process(FormFlattenerOptions options)
        {
            if (options.FirstInputIsFile())
            {
                var inputFilePath = options.GetInputPath();
                string outputFilePath;
                // With no outputs registered, the input file is overwritten with the flattened
                // document.
                if (options.Outputs.Count < 1)
                {
                    outputFilePath = inputFilePath; // in-place
                }
                else
                {
                    var outputDataSource = options.Outputs[0] as FileDataSource;
                    if (outputDataSource != null)
                    {
                        outputFilePath = outputDataSource.Path;
                    }
                    else
                    {
                        throw new ArgumentException(StringDecryptor.GetString(-1480143706));
                    }
                }

                using var document = new Document(inputFilePath);
                document.FreeMemory(ProcessingFlags.Form);
                // The options subtype decides what is flattened; any other FormFlattenerOptions
                // subtype flattens no field but still reaches the icon removal and save below.
                if (options is FormFlattenAllFieldsOptions)
                {
                    foreach (Field field in document.Form.Fields)
                    {
                        field.Flatten();
                    }
                }
                else if (options is FormFlattenSelectedFieldsOptions)
                {
                    var selector = ((FormFlattenSelectedFieldsOptions)options).GetSelectField();
                    foreach (Field field in document.Form.Fields)
                    {
                        // The selector is invoked once per field, and a field is flattened only
                        // when it returns true.
                        if (selector(field))
                        {
                            field.Flatten();
                        }
                    }
                }

                document.Form.DeleteFieldIcon();

                document.Save(outputFilePath);
                return new ResultContainer
                {
                    ResultCollection =
                    {
                        new FileResult(outputFilePath)
                    }
                };
            }

            // Reached when the options have no inputs or the first input is not a file.
            throw new ArgumentException(StringDecryptor.GetString(-1480143044));
        }
    }
}
