using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Form field add options provider
    /// </summary>
    public sealed class FormEditorAddOptions : FormEditorOptions
    {
        /// <summary>
        /// The caller's list is held, not copied, so later changes by the caller are seen when the
        /// fields are added.
        /// </summary>
        private readonly List<FormFieldCreateOptions> _fieldsCreateOptions;

        /// <summary>
        /// Sets the options of the added fields.
        /// </summary>
        /// <param name="fieldsCreateOptions">
        /// List of added form fields with options.
        /// </param>
        public FormEditorAddOptions(List<FormFieldCreateOptions> fieldsCreateOptions)
        {
            _fieldsCreateOptions = fieldsCreateOptions;
        }

        /// <summary>
        /// May be null if null was passed to the constructor.
        /// </summary>
        internal List<FormFieldCreateOptions> GetFieldCreateOptions()
        {
            return _fieldsCreateOptions;
        }
    }
}
