namespace DraneZo.LowCode
{
    /// <summary>
    /// Defines base processing criteria for <see cref="DraneZo.LowCode.FormExporter"/> plugin.
    /// </summary>
    public abstract class FormExporterOptions : FormOptions
    {
        /// <summary>
        /// Stored as given. The exporter calls it once for each field of every input document, in
        /// field order.
        /// </summary>
        private readonly SelectField selectField;

        /// <summary>
        /// Constructs new instance of FormExporterOptions.
        /// </summary>
        /// <param name="selectField">The selecting function by which the selection will be carried out.</param>
        protected FormExporterOptions(SelectField selectField)
        {
            this.selectField = selectField;
        }

        internal SelectField GetSelectField()
        {
            return this.selectField;
        }
    }
}
