/*
 * Flattens the form fields of one PDF file, either all of them or those a caller-supplied
 * predicate picks, then deletes the document's form and saves the result to a file. Process checks
 * the options object and dispatches on its runtime type. ProcessInternal resolves the input and
 * output paths, opens the document, runs the flattening loop and returns the saved path as a
 * FileResult.
 */
using System;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides methods to flatten PDF form fields and convert form elements into static content.
    /// </summary>
    public sealed class FormFlattener : IPlugin
    {
        /// <inheritdoc cref="IPlugin.Process"/>
        /// <exception cref="ArgumentException">Options are null or do not hold a file input.</exception>
        /// <exception cref="InvalidOperationException">Options are neither <see cref="FormFlattenerOptions"/>.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("Options is null.", nameof(options));
            }

            switch (options)
            {
                case FormFlattenerOptions specificOptions:
                    return ProcessInternal(specificOptions);
            }

            throw new InvalidOperationException($"Unexpected options type: {options.GetType().FullName}.");
        }

        private ResultContainer ProcessInternal(FormFlattenerOptions options)
        {
            // Only the first input is checked and read; any further inputs are ignored.
            if (!options.HasFileInput())
            {
                throw new ArgumentException($"Expected to get one {nameof(IDataSource)} with {nameof(DataType)} set to {DataType.File}.");
            }

            var inputFilePath = options.GetFirstInputPath();
            string outputFilePath;
            // With no outputs the result overwrites the input, so input a.pdf with empty Outputs
            // saves to a.pdf. Otherwise only the first output is used, and it must be a
            // FileDataSource.
            if (options.Outputs.Count < 1)
            {
                outputFilePath = inputFilePath;
            }
            else if (options.Outputs[0] is FileDataSource fileDataSource)
            {
                outputFilePath = fileDataSource.Path;
            }
            else
            {
                throw new ArgumentException($"Expected to get one {nameof(IDataSource)} with {nameof(DataType)} set to {DataType.File}.");
            }

            using var doc = new Document(inputFilePath);

            doc.FreeMemory(CacheEntry.FormFlattener);
            // A FormFlattenerOptions subtype that matches neither case flattens nothing, but still
            // reaches the form deletion and save below.
            switch (options)
            {
                case FormFlattenAllFieldsOptions:
                {
                    foreach (var formField in doc.Form.Fields)
                    {
                        formField.Flatten();
                    }

                    break;
                }

                case FormFlattenSelectedFieldsOptions selectedFlattenerOptions:
                {
                    var selectField = selectedFlattenerOptions.GetSelectField();
                    foreach (var formField in doc.Form.Fields)
                    {
                        // The predicate is called once per field, in the order doc.Form.Fields
                        // yields them, and decides alone whether that field is flattened.
                        if (selectField(formField))
                        {
                            formField.Flatten();
                        }
                    }

                    break;
                }
            }

            doc.Form.Delete();
            doc.Save(outputFilePath);

            return new ResultContainer { ResultCollection = { new FileResult(outputFilePath) } };
        }
    }
}
