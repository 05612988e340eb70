namespace DraneZo.LowCode
{
    /// <summary>
    /// Form flattening selected form fields class.
    /// </summary>
    public class FormFlattenSelectedFieldsOptions : FormFlattenerOptions
    {
        private readonly SelectField _selectField;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="selectField">Selection function.</param>
        public FormFlattenSelectedFieldsOptions(SelectField selectField)
        {
            // The selector is stored without a null check. The flattener calls it once per field,
            // so a null selector fails during processing.
            _selectField = selectField;
        }

        internal SelectField GetSelectField() => _selectField;
    }
}
