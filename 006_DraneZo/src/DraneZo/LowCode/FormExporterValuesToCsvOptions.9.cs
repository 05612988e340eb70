namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options that are required to export form fields values using <see cref="FormExporter"/>.
    /// </summary>
    public sealed class FormExporterValuesToCsvOptions : FormExporterOptions
    {
        private readonly SelectField _selectField;

        /// <summary>
        /// A single char, so the exporter can drop the trailing separator by shortening the line by
        /// one. Defaults to a comma.
        /// </summary>
        private readonly char _delimeter;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormExporterValuesToCsvOptions"/> class.
        /// </summary>
        /// <param name="selectField">Select lambda that specifies which form fields values will be exported.</param>
        /// <param name="delimeter">Delimeter symbol that will separate values.</param>
        public FormExporterValuesToCsvOptions(SelectField selectField, char delimeter = ',')
        {
            _selectField = selectField;
            _delimeter = delimeter;
        }

        /// <summary>
        /// The exporter calls this for every input, so the same predicate selects fields in each
        /// file.
        /// </summary>
        internal SelectField GetFieldSelector()
        {
            return _selectField;
        }

        internal char GetDelimiter()
        {
            return _delimeter;
        }
    }
}
