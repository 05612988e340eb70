/*
 * Carries the list of field-creation settings that FormEditor.Add walks in order; the list
 * reference is stored as given, not copied.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public sealed class FormEditorAddOptions : FormEditorOptions
    {
        private readonly List<FormFieldCreateOptions> _fieldsCreateOptions;
        public FormEditorAddOptions(List<FormFieldCreateOptions> fieldsCreateOptions)
        {
            _fieldsCreateOptions = fieldsCreateOptions;
        }

        internal List<FormFieldCreateOptions> GetFieldCreateOptions() => _fieldsCreateOptions;
    }
}
