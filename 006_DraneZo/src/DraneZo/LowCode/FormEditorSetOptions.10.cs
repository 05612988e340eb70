namespace DraneZo.LowCode
{
    /// <summary>
    /// Form editor setting form fields options class.
    /// </summary>
    public sealed class FormEditorSetOptions : FormEditorOptions
    {
        private readonly SelectField _selectField;
        private readonly FormFieldSetOptions _settedOptions;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="selectField">Selection function.</param>
        /// <param name="settedOptions">Options for setting into form field.</param>
        public FormEditorSetOptions(SelectField selectField, FormFieldSetOptions settedOptions)
        {
            // Neither argument is checked for null. The selector is called for every field, and
            // the options are applied to each selected field. So a null argument fails only at
            // processing time.
            _selectField = selectField;
            _settedOptions = settedOptions;
        }

        internal SelectField GetSelectField() => _selectField;
        internal FormFieldSetOptions GetSettedOptions() => _settedOptions;
    }
}
