namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options for exporting form values to a CSV file.
    /// </summary>
    public sealed class FormExporterValuesToCsvOptions : FormExporterOptions
    {
        /// <summary>
        /// Any char is accepted, and the default is a comma. The same delimiter separates values on
        /// every line for every input document.
        /// </summary>
        readonly char delimeter;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormExporterValuesToCsvOptions"/> class.
        /// </summary>
        /// <param name="selectField">The select field delegate.</param>
        /// <param name="delimeter">The delimeter character.</param>
        public FormExporterValuesToCsvOptions(SelectField selectField, char delimeter = ',') : base(selectField) 
        { 
            this.delimeter = delimeter;
        }

        /// <summary>
        /// Gets the delimeter.
        /// </summary>
        /// <returns>The delimeter.</returns>
        internal char GetDelimiter()
        {
            return delimeter;
        }
    }
}
