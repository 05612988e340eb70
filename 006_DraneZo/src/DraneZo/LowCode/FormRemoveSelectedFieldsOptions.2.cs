namespace DraneZo.LowCode
{
    /// <summary>
    /// The options for removing selected field names in a PDF form programmatically.
    /// </summary>
    public sealed class FormRemoveSelectedFieldsOptions : FormEditorRemoveOptions
    {
        /// <summary>
        /// Field predicate, stored as given without a null check and read back through
        /// GetSelectField.
        /// </summary>
        private readonly SelectField _selectField;

        /// <summary>
        /// Initializes a new instance of the <see cref="DraneZo.LowCode.FormRemoveSelectedFieldsOptions"/> class.
        /// </summary>
        public FormRemoveSelectedFieldsOptions(SelectField selectField)
        {
            this._selectField = selectField;
        }

        internal SelectField GetSelectField()
        {
            return this._selectField;
        }
    }
}
