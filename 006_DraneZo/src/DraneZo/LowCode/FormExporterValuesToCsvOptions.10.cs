namespace DraneZo.LowCode
{
    /// <summary>
    /// Form exporter values to csv format options class.
    /// </summary>
    public sealed class FormExporterValuesToCsvOptions : FormExporterOptions
    {
        private readonly SelectField _selector;
        private readonly char _delimeter;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="selectField">Selection function.</param>
        /// <param name="delimeter">Specifies the delimeter used in csv file. Default value = ','.</param>
        public FormExporterValuesToCsvOptions(SelectField selectField, char delimeter = ',')
        {
            // The selector is stored without a null check, and the exporter calls it on every
            // field of every input. Any char is accepted as the delimiter.
            _selector = selectField;
            _delimeter = delimeter;
        }

        internal SelectField GetSelectField() => _selector;
        internal char GetDelimiter() => _delimeter;
    }
}
