/*
 * Options for the CSV value export, adding the single character placed between values in a row,
 * which defaults to a comma.
 */
namespace DraneZo.LowCode;

public sealed class FormExporterValuesToCsvOptions : FormExporterOptions
{
    private readonly char _delimeter;

    public FormExporterValuesToCsvOptions(SelectField selectField, char delimeter = ',') : base(selectField)
    {
        _delimeter = delimeter;
    }

    internal char GetDelimiter()
    {
        return _delimeter;
    }
}
