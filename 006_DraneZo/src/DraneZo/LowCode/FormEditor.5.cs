/*
 * Adds, removes or changes the form fields of one input document. Process checks that the options
 * are FormEditorOptions and routes them by concrete type to Add, Remove or Set. Each of these
 * opens the first input path and sets the form save mode to AddWithWidgetAnnotations. It then
 * edits doc.Form and saves to the first output's path, or back over the input when no output is
 * given. It returns a container holding one FileResult for that path.
 */
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;
using System;
using System.Linq;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the form editor.
    /// </summary>
    public sealed class FormEditor : IPlugin
    {
        /// <summary>
        /// Processes the options and returns the result.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>The result.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            // Null options are rejected with an ArgumentException before any type check.
            if (options == null)
                throw new ArgumentException(Exceptions.nullArgException, Exceptions.nullArg_options);

            // Options outside the FormEditorOptions hierarchy fail here. A FormEditorOptions
            // subtype that is not add, remove or set passes this check and reaches the throw at
            // the end of the method.
            if (!(options is FormEditorOptions))
                throw new InvalidOperationException(Exceptions.invalidFormOptions);

            FormEditorAddOptions addOptions = options as FormEditorAddOptions;
            if (addOptions != null)
                return Add(addOptions);

            FormEditorRemoveOptions removeOptions = options as FormEditorRemoveOptions;
            if (removeOptions != null)
                return Remove(removeOptions);

            FormEditorSetOptions setOptions = options as FormEditorSetOptions;
            if (setOptions != null)
                return Set(setOptions);

            throw new InvalidOperationException(Exceptions.invalidFormOptions);
        }

        /// <summary>
        /// Adds the form fields to the document.
        /// </summary>
        /// <param name="addOptions">The add options.</param>
        /// <returns>The result.</returns>
        private ResultContainer Add(FormEditorAddOptions addOptions)
        {
            // Only file inputs are accepted; any other source throws rejectedSource. Only the
            // first input path is used.
            if (addOptions.HasFileInput())
            {
                string input = addOptions.GetFirstInputPath();
                string result;
                // With no outputs, result equals the input path, so the edited document overwrites
                // its source file.
                if (addOptions.Outputs.Count < 1)
                {
                    result = input;
                }
                else
                {
                    // An output that is not a FileDataSource, such as a stream, is rejected before
                    // the document is opened.
                    if (!(addOptions.Outputs[0] is FileDataSource outputSource))
                        throw new ArgumentException(Exceptions.invalidOutputInterface);
                    result = outputSource.Path;
                }
                Document doc = new Document(input);
                doc.SetFormSaveMode(CacheEntry.AddWithWidgetAnnotations);
                // Fields are created in list order by FormOptionsConverter.ToField, which gets the
                // open document. If one throws, doc.Save is never reached.
                foreach (FormFieldCreateOptions createOptions in addOptions.GetFieldCreateOptions())
                {
                    FormOptionsConverter.ToField(doc, createOptions);
                }
                doc.Save(result);

                ResultContainer container = new ResultContainer();
                container.ResultCollection.Add(new FileResult(result));
                return container;
            }
            else throw new ArgumentException(Exceptions.rejectedSource);
        }

        private ResultContainer Remove(FormEditorRemoveOptions removeOptions)
        {
            if (removeOptions.HasFileInput())
            {
                string input = removeOptions.GetFirstInputPath();
                string result;
                if (removeOptions.Outputs.Count < 1)
                {
                    result = input;
                }
                else
                {
                    if (!(removeOptions.Outputs[0] is FileDataSource outputSource))
                        throw new ArgumentException(Exceptions.invalidOutputInterface);
                    result = outputSource.Path;
                }
                Document doc = new Document(input);
                doc.SetFormSaveMode(CacheEntry.AddWithWidgetAnnotations);
                // The field array is read once before any deletion, and both loops below walk that
                // array while calling Delete.
                Field[] fields = doc.Form.Fields;

                // Remove options of neither subtype delete nothing, but the document is still
                // flattened and saved.
                if (removeOptions is FormRemoveAllFieldsOptions)
                {
                    foreach (Field field in fields)
                        doc.Form.Delete(field);
                }
                else if (removeOptions is FormRemoveSelectedFieldsOptions formRemoveSelectedFieldsOptions)
                {
                    // The delegate is called once per field, and a field is deleted when it
                    // returns true.
                    SelectField selectField = formRemoveSelectedFieldsOptions.GetSelectField();
                    foreach (Field field in fields)
                        if (selectField(field))
                            doc.Form.Delete(field);
                }

                // Runs after the deletions, whichever branch ran, and before saving.
                doc.Form.FlattenUnmergedWidgetAnnotations();
                doc.Save(result);

                ResultContainer container = new ResultContainer();
                container.ResultCollection.Add(new FileResult(result));
                return container;
            }
            else throw new ArgumentException(Exceptions.rejectedSource);
        }
        private ResultContainer Set(FormEditorSetOptions setOptions)
        {
            if (setOptions.HasFileInput())
            {
                string input = setOptions.GetFirstInputPath();
                string result;
                if (setOptions.Outputs.Count < 1)
                {
                    result = input;
                }
                else
                {
                    if (!(setOptions.Outputs[0] is FileDataSource outputSource))
                        throw new ArgumentException(Exceptions.invalidOutputInterface);
                    result = outputSource.Path;
                }
                Document doc = new Document(input);
                doc.SetFormSaveMode(CacheEntry.AddWithWidgetAnnotations);
                // Every field the selector accepts gets the same FormFieldSetOptions through
                // ApplyTo. For ComboBox set options, this also sets the ComboBox properties on
                // ComboBox fields.
                SelectField selectField = setOptions.GetSelectField();
                FormFieldSetOptions fieldSetOptions = setOptions.GetSetOptions();
                foreach (var field in doc.Form.Fields)
                {
                    if (selectField(field))
                        fieldSetOptions.ApplyTo(field);
                }
                doc.Save(result);

                ResultContainer container = new ResultContainer();
                container.ResultCollection.Add(new FileResult(result));
                return container;
            }
            else throw new ArgumentException(Exceptions.rejectedSource);
        }
    }
}
