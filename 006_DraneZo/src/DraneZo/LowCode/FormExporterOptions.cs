using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides parameters for exporting form data
    /// </summary>
    public abstract class FormExporterOptions : FormOptions
    {
        /// <summary>
        /// May be null. The JSON export then applies no field filter, while the CSV export calls
        /// this predicate for every field.
        /// </summary>
        private readonly SelectField _selectField;

        /// <summary>
        /// Form data export options
        /// </summary>
        /// <param name="selectField">
        /// An optional parameter that checks the form fields for compliance with a criterion.
        /// The select predicate of the fields for validation.
        /// </param>
        protected FormExporterOptions(SelectField selectField)
        {
            _selectField = selectField;
        }

        internal SelectField GetSelector()
        {
            return _selectField;
        }
    }
}
