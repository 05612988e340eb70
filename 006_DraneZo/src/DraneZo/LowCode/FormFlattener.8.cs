using System;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    public sealed class FormFlattener : IPlugin
    {
        #region Public exposed interface

        /// <summary>
        /// The method to execute form flattening logic.
        /// </summary>
        /// <param name="options">The form flattening options. Currently supports only <see cref="FormFlattenerOptions"/> instances.</param>
        /// <returns>Returns <see cref="ResultContainer"/> instance with single <see cref="FileResult"/> inside the collection.</returns>
        /// <exception cref="ArgumentException"><paramref name="options"/> is null</exception>
        /// <exception cref="InvalidOperationException">Provided <paramref name="options"/> instance is not recognizable.</exception>
        /// <exception cref="ArgumentException">Either input argument is null or the type of the data doesn't match the expected one.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                // Null is reported as ArgumentException, not ArgumentNullException.
                throw new ArgumentException(null, nameof(options));
            }

            if (options is FormFlattenerOptions typedOptions)
            {
                return Flatten(typedOptions);
            }

            throw new InvalidOperationException("Unknown option type.");
        }

        #endregion Public exposed interface

        #region Private supplementary logic

        /// <summary>
        /// Only the first input is read and it must be a file; further inputs are ignored.
        /// </summary>
        private ResultContainer Flatten(FormFlattenerOptions options)
        {
            if (!options.IsSingleFileInput())
            {
                throw new ArgumentException();
            }

            string inputPath = options.GetInputFilePath();
            string outputPath;
            // With no output, the result overwrites the input file. Otherwise only the first
            // output is used, and it must be a file.
            if (options.Outputs.Count < 1)
            {
                outputPath = inputPath;
            }
            else
            {
                if (!(options.Outputs[0] is FileDataSource fileDataSource))
                {
                    throw new ArgumentException();
                }

                outputPath = fileDataSource.Path;
            }

            using (Document document = new Document(inputPath))
            {
                document.TraceMessage(ConversionMode2.Information);

                // Any other FormFlattenerOptions type flattens nothing, but XFA is still removed and
                // the file saved.
                if (options is FormFlattenAllFieldsOptions)
                {
                    foreach (Field field in document.Form.Fields)
                    {
                        field.Flatten();
                    }
                }
                else if (options is FormFlattenSelectedFieldsOptions optionsWithPredicate)
                {
                    var predicate = optionsWithPredicate.GetSelectField();
                    foreach (Field field in document.Form.Fields)
                    {
                        if (predicate(field))
                            field.Flatten();
                    }
                }

                // Runs after flattening and before saving, for every option type.
                document.Form.RemoveXFA();

                document.Save(outputPath);

                // Always exactly one path, equal to the input path when no output was given.
                return new ResultContainer() { ResultCollection = { new FileResult(outputPath) } };
            }
        }

        #endregion Private supplementary logic
    }
}
