/*
 * Adds, removes or changes form fields in one PDF file, choosing the action from the runtime type
 * of the options object passed to Process. Add, Remove and Set each read the first input path,
 * pick the output path, open and check the document, change its fields and save once. Each returns
 * a container holding a single FileResult for the output path. When no output is given the input
 * file is overwritten, so a call with only the input "a.pdf" writes its result back to "a.pdf".
 */
namespace DraneZo.LowCode
{
    using System;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Adds, removes and edits form fields in the PDF document.
    /// </summary>
    public sealed class FormEditor : IPlugin
    {
        /// <summary>
        /// Adds, Removes or Edits form fields in the PDF document.
        /// </summary>
        /// <param name="options">Options for processing.</param>
        /// <returns>Container with items of <see cref="DraneZo.LowCode.Result"/>.</returns>
        /// <exception cref="T:System.ArgumentException">
        /// Throws standard exception.
        /// </exception>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null argument is reported as ArgumentException naming "options", while a wrong
            // options type below is reported as InvalidOperationException.
            if (options == null)
            {
                throw new System.ArgumentException(DraneZoLowCode.Resources.GetMessage("ErrorScriptNull"), "options");
            }

            // Only FormEditorOptions subtypes get past this check; the checks below then choose
            // Add, Remove or Set by kind, in that order.
            if (!(options is FormEditorOptions))
            {
                throw new InvalidOperationException(DraneZoLowCode.Resources.GetMessage("FormOptionTypeException"));
            }

            FormEditorAddOptions? addOptions = options as FormEditorAddOptions;
            if (addOptions != null)
            {
                return this.Add(addOptions);
            }

            FormEditorRemoveOptions? removeOptions = options as FormEditorRemoveOptions;
            if (removeOptions != null)
            {
                return this.Remove(removeOptions);
            }

            FormEditorSetOptions? setOptions = options as FormEditorSetOptions;
            if (setOptions != null)
            {
                return this.Set(setOptions);
            }

            // Reached by a FormEditorOptions subtype that is none of the three handled kinds.
            throw new InvalidOperationException(DraneZoLowCode.Resources.GetMessage("FormOptionTypeException"));
        }

        private ResultContainer Add(FormEditorAddOptions options)
        {
            // Without a file input none of the work runs and the method ends in the
            // ArgumentException at the bottom.
            if (options.HasFileInput())
            {
                var path = options.GetFirstInputPath();
                string output;

                // An empty Outputs list makes the output path equal the input path, so the source
                // file is replaced on save.
                if (options.Outputs.Count < 1)
                {
                    output = path;
                }
                else
                {
                    // Only the first output is used, and it must be a file source; any further
                    // outputs are ignored.
                    if (!(options.Outputs[0] is FileDataSource fds))
                    {
                        throw new ArgumentException(DraneZoLowCode.Resources.GetMessage("InvalidInputUnexisting"));
                    }

                    output = fds.Path;
                }

                Document doc = new Document(path);
                doc.CheckPdfFile(DocumentOption.InputPdf);

                // Fields are created in list order, each through FormFieldCreator, and the
                // document is saved once after the whole list.
                foreach (var fieldOptions in options.GetFieldsCreateOptions())
                {
                    FormFieldCreator.Create(doc, fieldOptions);
                }

                doc.Save(output);

                return new ResultContainer
                {
                    ResultCollection =
                    {
                        new FileResult(output),
                    },
                };
            }

            throw new ArgumentException(DraneZoLowCode.Resources.GetMessage("FormContentError"));
        }

        private ResultContainer Remove(FormEditorRemoveOptions options)
        {
            if (options.HasFileInput())
            {
                var path = options.GetFirstInputPath();
                string output;

                if (options.Outputs.Count < 1)
                {
                    output = path;
                }
                else
                {
                    if (!(options.Outputs[0] is FileDataSource fds))
                    {
                        throw new ArgumentException(DraneZoLowCode.Resources.GetMessage("InvalidInputUnexisting"));
                    }

                    output = fds.Path;
                }

                var doc = new Document(path);
                doc.CheckPdfFile(DocumentOption.InputPdf);

                var fields = doc.Form.Fields;

                // FormRemoveAllFieldsOptions deletes every field read into fields above; a remove
                // options kind other than the two checked deletes nothing, but the file is still
                // saved.
                if (options is FormRemoveAllFieldsOptions)
                {
                    foreach (var field in fields)
                    {
                        doc.Form.Delete(field);
                    }
                }
                else if (options is FormRemoveSelectedFieldsOptions removeOpt)
                {
                    var selectField = removeOpt.GetSelectField();

                    foreach (var field in fields)
                    {
                        // The selector is a predicate, and only fields for which it returns true
                        // are deleted.
                        if (selectField(field))
                        {
                            doc.Form.Delete(field);
                        }
                    }
                }

                // DisconnectKids runs after the deletions and before Save, whichever branch ran.
                doc.Form.DisconnectKids();
                doc.Save(output);

                return new ResultContainer
                {
                    ResultCollection =
                    {
                        new FileResult(output),
                    },
                };
            }

            throw new ArgumentException(DraneZoLowCode.Resources.GetMessage("FormContentError"));
        }

        private ResultContainer Set(FormEditorSetOptions options)
        {
            if (options.HasFileInput())
            {
                var path = options.GetFirstInputPath();
                string output;

                if (options.Outputs.Count < 1)
                {
                    output = path;
                }
                else
                {
                    if (!(options.Outputs[0] is FileDataSource fds))
                    {
                        throw new ArgumentException(DraneZoLowCode.Resources.GetMessage("InvalidInputUnexisting"));
                    }

                    output = fds.Path;
                }

                var doc = new Document(path);
                doc.CheckPdfFile(DocumentOption.InputPdf);

                // The same set options object is applied to every selected field, so each match
                // gets identical values; properties left null are not changed on the field.
                var selectField = options.GetSelectField();
                var setOptions = options.GetSetOptions();

                var fields = doc.Form.Fields;

                foreach (var field in fields)
                {
                    if (selectField(field))
                    {
                        // ApplyToField also writes static settings such as FitIntoRectangle,
                        // MaxFontSize or UseFontSubset when they are set, and those stay in effect
                        // after this call returns.
                        setOptions.ApplyToField(field);
                    }
                }

                doc.Save(output);

                return new ResultContainer
                {
                    ResultCollection =
                    {
                        new FileResult(output),
                    },
                };
            }

            throw new ArgumentException(DraneZoLowCode.Resources.GetMessage("FormContentError"));
        }
    }
}
