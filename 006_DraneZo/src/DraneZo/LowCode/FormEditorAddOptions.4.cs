namespace DraneZo.LowCode
{
    using System.Collections.Generic;
    using DraneZo.Annotations;
    using DraneZo.Forms;
    /// <summary>
    /// A public class defines operations on the form.
    /// </summary>
    public sealed class FormEditorAddOptions : FormEditorOptions
    {
        /// <summary>
        /// The caller's list is kept by reference, so later changes to that list change what is
        /// created.
        /// </summary>
        private readonly List<FormFieldCreateOptions> fieldsCreateOptions;
        /// <summary>
        /// Fields are added in the order of this list.
        /// </summary>
        public FormEditorAddOptions(List<FormFieldCreateOptions> fieldsCreateOptions)
        {
            this.fieldsCreateOptions = fieldsCreateOptions;
        }
        /// <summary>
        /// Gets create options.
        /// </summary>
        internal List<FormFieldCreateOptions> GetFieldsCreateOptions()
        {
            return fieldsCreateOptions;
        }
    }
}
