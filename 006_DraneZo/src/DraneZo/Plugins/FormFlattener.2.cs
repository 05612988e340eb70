/*
 * Flattens fields of a PDF form read from a file and saves the result to a file. Process accepts
 * only flattener options and passes them to ProcessFlattenOptions. That method picks the output
 * path, opens the document as a form, flattens every field or only those the selector accepts,
 * flattens extra XDP annotations, saves, and returns one file result.
 */
using System;

using Resources = DraneZo.Plugins.Resources.Properties.Resources;

namespace DraneZo.Plugins
{
    public sealed class FormFlattener : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException(Resources.ErrorMessageOptionsCantBeEqualNull, Resources.ProcessPluginExceptionParameterName);
            }

            // Options that are not FormFlattenerOptions fall through to the
            // InvalidOperationException below.
            FormFlattenerOptions flattenerOptions = options as FormFlattenerOptions;
            if (flattenerOptions != null)
            {
                return ProcessFlattenOptions(flattenerOptions);
            }

            throw new InvalidOperationException(Resources.ErrorMessageCantProcessOptions);
        }

        private ResultContainer ProcessFlattenOptions(FormFlattenerOptions options)
        {
            if (options.HasFileInput())
            {
                string inputFilePath = options.GetInputFilePath();

                string outputFilePath;
                // With no output the input file is overwritten in place; otherwise only the first
                // output is used, and it must be a file source.
                if (options.Outputs.Count < 1)
                {
                    outputFilePath = inputFilePath;
                }
                else
                {
                    FileDataSource outputFileDataSource = options.Outputs[0] as FileDataSource;
                    if (outputFileDataSource != null)
                    {
                        outputFilePath = outputFileDataSource.Path;
                    }
                    else
                    {
                        throw new ArgumentException(Resources.ErrorMessageNotSupportDatasourceType);
                    }
                }

                using Document documentForEditing = new Document(inputFilePath);
                // The using declaration disposes the document when the enclosing if-block exits,
                // which is after Save has written the output and the result is built.
                documentForEditing.SetFormatKind(DocumentFormatKind.Form);

                // Other FormFlattenerOptions subclasses flatten no field here, but they still get
                // the XDP step and the save below.
                if (options is FormFlattenAllFieldsOptions)
                {
                    foreach (DraneZo.Forms.Field field in documentForEditing.Form.Fields)
                    {
                        field.Flatten();
                    }
                }
                else
                {
                    FormFlattenSelectedFieldsOptions flattenOptions = options as FormFlattenSelectedFieldsOptions;
                    if (flattenOptions != null)
                    {
                        SelectField selectField = flattenOptions.GetSelectField();

                        foreach (DraneZo.Forms.Field field in documentForEditing.Form.Fields)
                        {
                            // Only fields for which the selector returns true are flattened; the
                            // rest are left as they are.
                            if (selectField.Invoke(field))
                            {
                                field.Flatten();
                            }
                        }
                    }
                }

                // Runs for every option kind, after the per-field loop and before the save.
                documentForEditing.Form.FlattenUnmergedExtraXdpAnnotations();
                documentForEditing.Save(outputFilePath);

                ResultContainer resultContainer = new ResultContainer { ResultCollection = { new FileResult(outputFilePath) } };

                return resultContainer;
            }

            // Reached when there is no input or when the first input is not a file source.
            throw new ArgumentException(Resources.ErrorMessageNotSupportDatasourceType);
        }
    }
}
