/*
 * Pairs a field selector with one set of property changes; FormEditor.Set applies those changes to
 * every field the selector accepts. Both are stored as given.
 */
namespace DraneZo.LowCode
{
    public sealed class FormEditorSetOptions : FormEditorOptions
    {
        private readonly SelectField _selectField;
        private readonly FormFieldSetOptions _settedOptions;
        public FormEditorSetOptions(SelectField selectField, FormFieldSetOptions settedOptions)
        {
            _selectField = selectField;
            _settedOptions = settedOptions;
        }

        internal SelectField GetFieldSelector() => _selectField;
        internal FormFieldSetOptions GetFieldSetOptions() => _settedOptions;
    }
}
