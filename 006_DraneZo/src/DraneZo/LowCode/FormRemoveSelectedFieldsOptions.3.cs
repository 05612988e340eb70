using DraneZo.Forms;



namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for removing selected fields from a form.
    /// </summary>
    public sealed class FormRemoveSelectedFieldsOptions : FormEditorRemoveOptions
    {
        private readonly SelectField selectField;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormRemoveSelectedFieldsOptions"/> class.
        /// </summary>
        /// <param name="selectField">A selection expression to filter fields.</param>
        public FormRemoveSelectedFieldsOptions(SelectField selectField)
        {
            // The selector is kept as given and returned unchanged by GetSelectField.
            this.selectField = selectField;
        }

        internal SelectField GetSelectField()
        {
            return selectField;
        }
    }
}
