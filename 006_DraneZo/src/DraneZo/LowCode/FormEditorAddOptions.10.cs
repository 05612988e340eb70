using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Form editor adding form fields options class.
    /// </summary>
    public sealed class FormEditorAddOptions : FormEditorOptions
    {
        /// <summary>
        /// The caller's list is kept by reference, not copied. Changes made to it before processing
        /// are seen by the plugin.
        /// </summary>
        private readonly List<FormFieldCreateOptions> _fieldsCreateOptions;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fieldsCreateOptions">Options for new form fields.</param>
        public FormEditorAddOptions(List<FormFieldCreateOptions> fieldsCreateOptions)
        {
            // A null list is not rejected here, but iterating it while adding fields would throw.
            _fieldsCreateOptions = fieldsCreateOptions;
        }

        internal List<FormFieldCreateOptions> GetFieldCreateOptions() => _fieldsCreateOptions;
    }
}
