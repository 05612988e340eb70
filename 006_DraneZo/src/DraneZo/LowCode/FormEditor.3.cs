/*
 * Runs form-editing jobs on one input document: Process checks the options, then dispatches on
 * their concrete type to add, remove or change fields. Each job opens the input file, sets the
 * FormEditor processing level, edits doc.Form, saves, and returns the saved path as a FileResult.
 * With no outputs the input file is overwritten; otherwise only the first output is used, and it
 * must be a FileDataSource with a path. Options without file input throw ArgumentException.
 */
using DraneZo.Forms;
using System;
using System.Linq;
using System.Text;

namespace DraneZo.LowCode
{
    public sealed class FormEditor : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            // A null argument fails before any type test, with its own message.
            if (options == null)
                throw new ArgumentException(ResourceStrings.GetString(937188231), ResourceStrings.GetString(936967656));

            // Options from another plugin family are rejected here; a FormEditorOptions subtype
            // that is none of the three below reaches the final throw instead.
            if (!(options is FormEditorOptions))
                throw new InvalidOperationException(ResourceStrings.GetString(936967653));

            if (options is FormEditorAddOptions addOptions)
                return Add(addOptions);

            if (options is FormEditorRemoveOptions removeOptions)
                return Remove(removeOptions);

            if (options is FormEditorSetOptions setOptions)
                return Set(setOptions);

            throw new InvalidOperationException(ResourceStrings.GetString(936967653));
        }

        private ResultContainer Add(FormEditorAddOptions options)
        {
            if (options.HasFileInput())
            {
                var input = options.GetInputFilePath();
                // Example: no outputs gives output == input; if Outputs[0] is not a
                // FileDataSource, or its Path is null, this throws before the document is opened.
                var output = options.Outputs.Count < 1 ? input : (options.Outputs[0] as FileDataSource)?.Path ?? throw new ArgumentException(ResourceStrings.GetString(936967595));

                Document doc = new Document(input);
                doc.SetProcessingLevel(ProcessingLevel.FormEditor);

                // Fields are created in list order, each against the same open document, before a
                // single save.
                foreach (FormFieldCreateOptions createOptions in options.GetFieldCreateOptions())
                    FormFieldCreator.Create(doc, createOptions);

                doc.Save(output);

                return new ResultContainer
                {
                    ResultCollection = { new FileResult(output) }
                };
            }

            throw new ArgumentException(ResourceStrings.GetString(936967453));
        }

        private ResultContainer Remove(FormEditorRemoveOptions options)
        {
            if (options.HasFileInput())
            {
                var input = options.GetInputFilePath();
                var output = options.Outputs.Count < 1 ? input : (options.Outputs[0] as FileDataSource)?.Path ?? throw new ArgumentException(ResourceStrings.GetString(936967813));

                Document doc = new Document(input);
                doc.SetProcessingLevel(ProcessingLevel.FormEditor);
                // The field array is read once before any deletion, and both loops walk that
                // array.
                Field[] fields = doc.Form.Fields;

                // Any other remove-options subtype deletes nothing but still runs FillAndSign and
                // saves.
                if (options is FormRemoveAllFieldsOptions)
                {
                    foreach (Field field in fields)
                        doc.Form.Delete(field);
                }
                else if (options is FormRemoveSelectedFieldsOptions selectedOptions)
                {
                    var selector = selectedOptions.GetSelectField();

                    foreach (Field field in fields)
                        if (selector(field))
                            doc.Form.Delete(field);
                }

                // Runs after the deletions and before saving, in the same order as in
                // FormFlattener.
                doc.Form.FillAndSign();
                doc.Save(output);

                return new ResultContainer
                {
                    ResultCollection = { new FileResult(output) }
                };
            }

            throw new ArgumentException(ResourceStrings.GetString(936967453));
        }

        private ResultContainer Set(FormEditorSetOptions options)
        {
            if (options.HasFileInput())
            {
                var input = options.GetInputFilePath();
                var output = options.Outputs.Count < 1 ? input : (options.Outputs[0] as FileDataSource)?.Path ?? throw new ArgumentException(ResourceStrings.GetString(936967595));

                Document doc = new Document(input);
                doc.SetProcessingLevel(ProcessingLevel.FormEditor);
                var selector = options.GetFieldSelector();
                var setter = options.GetFieldSetOptions();

                // Every field the selector accepts gets the same setter; ApplyToField is virtual,
                // so combo-box set options also change the combo settings.
                foreach (Field field in doc.Form.Fields)
                    if (selector(field))
                        setter.ApplyToField(field);

                doc.Save(output);

                return new ResultContainer
                {
                    ResultCollection = { new FileResult(output) }
                };
            }

            throw new ArgumentException(ResourceStrings.GetString(936967453));
        }
    }
}
