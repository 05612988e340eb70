namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents available options to edit form fields using <see cref="FormEditor"/>.
    /// </summary>
    public sealed class FormEditorSetOptions : FormEditorOptions
    {
        /// <summary>
        /// Set calls this once per form field, and it decides which fields receive _settedOptions.
        /// </summary>
        private readonly SelectField _selectField;

        /// <summary>
        /// One instance is shared by all selected fields. Its unset properties leave the matching
        /// field properties unchanged.
        /// </summary>
        private readonly FormFieldSetOptions _settedOptions;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormEditorSetOptions"/> class.
        /// </summary>
        /// <param name="selectField">Select lambda that specifies which fields will be updated.</param>
        /// <param name="settedOptions">Field options that will be updated in accordance with <paramref name="selectField"/>.</param>
        public FormEditorSetOptions(SelectField selectField, FormFieldSetOptions settedOptions)
        {
            _selectField = selectField;
            _settedOptions = settedOptions;
        }

        internal SelectField GetSelectField()
        {
            return _selectField;
        }

        internal FormFieldSetOptions GetFieldSetOptions()
        {
            return _settedOptions;
        }
    }
}
