/*
 * Adds the delimiter for the CSV export to the selector kept by the base, and a comma is used when
 * no delimiter is passed.
 */
namespace DraneZo.LowCode
{
    public sealed class FormExporterValuesToCsvOptions : FormExporterOptions
    {
        private readonly char delimiter;
        public FormExporterValuesToCsvOptions(SelectField selectField, char delimeter = ',') : base(selectField)
        {
            delimiter = delimeter;
        }
        internal char GetDelimiter()
        {
            return delimiter;
        }
    }
}
