namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options for exporting a form.
    /// </summary>
    public abstract class FormExporterOptions : FormOptions
    {
        /// <summary>
        /// May be null. The JSON export then sets no selector, while the CSV export calls it for
        /// every field.
        /// </summary>
        readonly SelectField SelectField;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormExporterOptions"/> class.
        /// </summary>
        /// <param name="selectField">The select field delegate.</param>
        protected FormExporterOptions(SelectField selectField) : base()
        {
            SelectField = selectField;
        }

        /// <summary>
        /// Gets the select field delegate.
        /// </summary>
        /// <returns>The select field delegate.</returns>
        internal SelectField GetSelectField()
        {
            return SelectField;
        }
    }
}
