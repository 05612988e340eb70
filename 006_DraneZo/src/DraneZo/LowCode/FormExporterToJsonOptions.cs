using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Sets the parameters for exporting form data to JSON
    /// </summary>
    public sealed class FormExporterToJsonOptions : FormExporterOptions
    {
        /// <summary>
        /// Sets the parameters for exporting form data to JSON.
        /// </summary>
        /// <param name="selectField">
        /// An optional parameter that checks the form fields for compliance with a criterion.
        /// </param>
        public FormExporterToJsonOptions(SelectField selectField = null) : base(selectField)
        {
        }

        /// <summary>
        /// Sets whether to export fields to JSON as formatted data.
        /// Default value is True.
        /// </summary>
        public bool WriteIndented { get; set; } = true;

        /// <summary>
        /// Sets the export option to export the password for the text field.
        /// Default value is false.
        /// </summary>
        public bool ExportPasswordValue { get; set; } = false;
    }

}
