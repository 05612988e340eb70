/*
 * Edits the form fields of a single input file and saves the result. Process checks the options
 * and dispatches by their type to adding, removing or changing fields. Each path opens the first
 * input as a Document, flags it for form editing and works on its fields. It then saves to the
 * first output path, or back over the input when no output is given. Every path returns a
 * container with one FileResult for the saved path, and an input that is not a file ends in an
 * ArgumentException.
 */
using System;
using System.IO;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// A public class defines operations on the form.
    /// </summary>
    public sealed class FormEditor : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            // Null options raise ArgumentException, and options of another family raise
            // InvalidOperationException before the type dispatch below.
            if (options == null) throw new ArgumentException(StringDecryptor.Decrypt(-1480430675), StringDecryptor.Decrypt(-1480143637));
            if (!(options is FormEditorOptions)) throw new InvalidOperationException(StringDecryptor.Decrypt(-1480143724));

            // Add, remove and set options are tried in this order, and a FormEditorOptions subtype
            // that matches none of them falls through to the final InvalidOperationException.
            FormEditorAddOptions? addOptions = options as FormEditorAddOptions;
            if (addOptions != null)
            {
                return AddFields(addOptions);
            }
            FormEditorRemoveOptions? removeOptions = options as FormEditorRemoveOptions;
            if (removeOptions != null)
            {
                return RemoveFields(removeOptions);
            }
            FormEditorSetOptions? setOptions = options as FormEditorSetOptions;
            if (setOptions != null)
            {
                return SetFields(setOptions);
            }
            throw new InvalidOperationException(StringDecryptor.Decrypt(-1480143724));
        }
        private ResultContainer AddFields(FormEditorAddOptions options)
        {
            // Only the first input is used, and it must be a file; otherwise the method ends in
            // the ArgumentException at the bottom.
            if (options.FirstInputIsFile())
            {
                string inFile = options.GetInputPath();
                string outFile;
                // With no outputs the input file is overwritten in place, and otherwise only
                // Outputs[0] is read, which must be a FileDataSource.
                if (options.Outputs.Count < 1)
                {
                    outFile = inFile;
                } else
                {
                    FileDataSource? output = options.Outputs[0] as FileDataSource;
                    if (output != null)
                    {
                        outFile = output.Path;
                    }
                    else
                    {
                        throw new ArgumentException(StringDecryptor.Decrypt(-1480143706));
                    }
                }
                Document document = new Document(inFile);
                // The processing flags are set right after loading and before any field work, the
                // same as in the remove and set paths.
                document.SetProcessingFlags(ProcessingFlags.FormEditor);
                var fieldsForAdding = options.GetFieldsCreateOptions();
                // Each create option becomes one new field, created in list order through
                // FormFieldFactory; an empty list still saves the document to outFile.
                foreach (var field in fieldsForAdding)
                {
                    FormFieldFactory.CreateField(document, field);
                }
                document.Save(outFile);
                return new ResultContainer { ResultCollection = { new FileResult(outFile) } };
            }
            throw new ArgumentException(StringDecryptor.Decrypt(-1480143044));
        }
        private ResultContainer RemoveFields(FormEditorRemoveOptions options)
        {
            if (options.FirstInputIsFile())
            {
                string inFile = options.GetInputPath();
                string outFile;
                if (options.Outputs.Count < 1)
                {
                    outFile = inFile;
                }
                else
                {
                    FileDataSource? output = options.Outputs[0] as FileDataSource;
                    if (output != null)
                    {
                        outFile = output.Path;
                    }
                    else
                    {
                        throw new ArgumentException(StringDecryptor.Decrypt(-1480142924));
                    }
                }
                Document document = new Document(inFile);
                document.SetProcessingFlags(ProcessingFlags.FormEditor);

                var fields = document.Form.Fields;
                // FormRemoveAllFieldsOptions deletes every field and
                // FormRemoveSelectedFieldsOptions deletes the fields its selector returns true
                // for; any other remove options delete nothing, though the document is still
                // refreshed and saved.
                if (options is FormRemoveAllFieldsOptions)
                {
                    foreach (Field field in fields)
                    {
                        document.Form.Delete(field);
                    }
                } else
                {
                    FormRemoveSelectedFieldsOptions? localOptions = options as FormRemoveSelectedFieldsOptions;
                    if (localOptions != null)
                    {
                        // The selector is a predicate called once for each field in the form.
                        var select = localOptions.GetSelectField();
                        foreach (Field field in fields)
                        {
                            if (select(field)) 
                            {
                                document.Form.Delete(field);
                            }
                        }
                    }
                }
                // Runs once, after all deletions and before the save.
                document.Form.RefreshFields();
                document.Save(outFile);

                return new ResultContainer { ResultCollection = { new FileResult(outFile) } };
            }
            throw new ArgumentException(StringDecryptor.Decrypt(-1480143044));
        }
        private ResultContainer SetFields(FormEditorSetOptions options)
        {
            if (options.FirstInputIsFile())
            {
                string inFile = options.GetInputPath();
                string outFile;
                if (options.Outputs.Count < 1)
                {
                    outFile = inFile;
                }
                else
                {
                    FileDataSource? output = options.Outputs[0] as FileDataSource;
                    if (output != null)
                    {
                        outFile = output.Path;
                    }
                    else
                    {
                        throw new ArgumentException(StringDecryptor.Decrypt(-1480143706));
                    }
                }
                Document document = new Document(inFile);
                document.SetProcessingFlags(ProcessingFlags.FormEditor);
                // The same set options object is applied to every field the selector accepts, and
                // fields it rejects are left as they were.
                var selectField = options.GetSelectField();
                var setOptions = options.GetSettedFieldOptions();
                foreach (var field in document.Form.Fields)
                {
                    if (selectField(field))
                    {
                        // ApplyOptions is virtual, so a check box or combo box set options object
                        // also applies its own type-specific values.
                        setOptions.ApplyOptions(field);
                    }
                }
                document.Save(outFile);

                return new ResultContainer { ResultCollection = { new FileResult(outFile) } };
            }
            throw new ArgumentException(StringDecryptor.Decrypt(-1480143044));
        }
    }
}
