using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// The options from the form that will be exported to the csv value
    /// </summary>
    public sealed class FormExporterValuesToCsvOptions : FormExporterOptions
    {
        /// <summary>
        /// Must not appear inside any exported value, since values are written without quoting.
        /// </summary>
        private readonly char _delimeter;

        /// <summary>
        /// Sets the parameters for exporting form data to CSV.
        /// </summary>
        /// <param name="selectField">
        /// An optional parameter that checks the form fields for compliance with a criterion.
        /// The select predicate of the fields for validation.
        /// </param>
        /// <param name="delimeter">
        /// Is an optional character for delimeter in the exported text.
        /// </param>
        public FormExporterValuesToCsvOptions(SelectField selectField, char delimeter = ',') : base(selectField)
        {
            _delimeter = delimeter;
        }

        /// <summary>
        /// The single character placed between values within one row. It defaults to a comma.
        /// </summary>
        internal char GetDelimiter()
        {
            return _delimeter;
        }
    }
}
