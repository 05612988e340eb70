using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options for adding form fields to a form.
    /// </summary>
    public sealed class FormEditorAddOptions : FormEditorOptions
    {
        /// <summary>
        /// Stored by reference with no copy or null check. A null list fails only when the fields
        /// are added.
        /// </summary>
        readonly List<FormFieldCreateOptions> FieldsCreateOptions;

        public FormEditorAddOptions(List<FormFieldCreateOptions> fieldsCreateOptions) : base()
        {
            FieldsCreateOptions = fieldsCreateOptions;
        }

        internal List<FormFieldCreateOptions> GetFieldCreateOptions()
        {
            return FieldsCreateOptions;
        }
    }
}
