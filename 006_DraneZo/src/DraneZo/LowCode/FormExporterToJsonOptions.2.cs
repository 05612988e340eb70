namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options for exporting a form to a JSON document.
    /// </summary>
    public sealed class FormExporterToJsonOptions : FormExporterOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormExporterToJsonOptions"/> class.
        /// </summary>
        /// <param name="selectField">The select field delegate.</param>
        public FormExporterToJsonOptions(SelectField selectField = null) : base(selectField)
        {
        }

        bool writeIndented;

        /// <summary>
        /// Copied into the export options for each input document at export time. Defaults to
        /// false.
        /// </summary>
        public bool WriteIndented 
        { 
            get => writeIndented;
            set => writeIndented = value;
        }


        bool exportPasswordValue;

        /// <summary>
        /// Passed on unchanged to the JSON export of each document. Defaults to false.
        /// </summary>
        public bool ExportPasswordValue
        {
            get => exportPasswordValue;
            set => exportPasswordValue = value;
        }
    }
}
