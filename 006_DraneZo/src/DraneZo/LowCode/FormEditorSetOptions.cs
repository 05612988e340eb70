namespace DraneZo.LowCode
{
    /// <summary>
    /// Form field set options provider
    /// </summary>
    public sealed class FormEditorSetOptions : FormEditorOptions
    {
        /// <summary>
        /// Neither value is checked for null here. Both are called or used for every field of the
        /// document when the options are processed.
        /// </summary>
        private readonly SelectField _selectField;
        private readonly FormFieldSetOptions _settedOptions;

        /// <summary>
        /// Constructs the form filed set options
        /// </summary>
        /// <param name="selectField">
        /// Select the modified form fields.
        /// </param>
        /// <param name="settedOptions">
        /// Form field options to be modified.
        /// </param>
        public FormEditorSetOptions(SelectField selectField, FormFieldSetOptions settedOptions)
        {
            _selectField = selectField;
            _settedOptions = settedOptions;
        }

        /// <summary>
        /// Returns the predicate that decides which fields receive the set options.
        /// </summary>
        internal SelectField GetSelectField()
        {
            return _selectField;
        }

        /// <summary>
        /// The one options object whose settings are applied to every selected field.
        /// </summary>
        internal FormFieldSetOptions GetFieldSetOptions()
        {
            return _settedOptions;
        }
    }
}
