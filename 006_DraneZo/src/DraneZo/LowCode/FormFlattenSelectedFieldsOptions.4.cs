using DraneZo.Forms;



namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for flattening only selected fields in an interactive form.
    /// </summary>
    public class FormFlattenSelectedFieldsOptions : FormFlattenerOptions
    {
        private readonly SelectField selectField;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormFlattenSelectedFieldsOptions"/> class.
        /// </summary>
        /// <param name="selectField">A selection expression to filter fields.</param>
        public FormFlattenSelectedFieldsOptions(SelectField selectField)
        {
            // FormFlattener calls this selector once for each form field and flattens only the
            // fields for which it returns true.
            this.selectField = selectField;
        }

        internal SelectField GetSelectField()
        {
            return selectField;
        }
    }
}
