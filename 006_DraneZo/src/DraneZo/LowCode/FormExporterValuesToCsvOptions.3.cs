/*
 * Adds the single-character separator for CSV export, a comma unless the caller passes another
 * char.
 */
namespace DraneZo.LowCode
{
    public sealed class FormExporterValuesToCsvOptions : FormExporterOptions
    {
        private readonly char _delimeter;

        public FormExporterValuesToCsvOptions(SelectField selectField, char delimeter = ',') : base(selectField)
        {
            _delimeter = delimeter;
        }

        internal char GetDelimiter() => _delimeter;
    }
}
