namespace DraneZo.LowCode
{
    /// <summary>
    /// Contains options for flattening form fields using <see cref="FormFlatter"/>.
    /// </summary>
    public class FormFlattenSelectedFieldsOptions: FormFlattenerOptions
    {
        /// <summary>
        /// The predicate is stored as given, including null, and GetSelectField returns that same
        /// delegate.
        /// </summary>
        private readonly SelectField _selectField;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormFlattenSelectedFieldsOptions"/> class.
        /// </summary>
        /// <param name="selectField">Select lambda that specifies which fields will be flattened.</param>
        public FormFlattenSelectedFieldsOptions(SelectField selectField)
        {
            _selectField = selectField;
        }

        internal SelectField GetSelectField()
        {
            return _selectField;
        }
    }
}
