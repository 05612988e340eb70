/*
 * Stores the field selector for exporter options, which FormExporter calls on each field to pick
 * the values it writes.
 */
namespace DraneZo.LowCode;

public abstract class FormExporterOptions : FormOptions
{
    private readonly SelectField _selectField;

    protected FormExporterOptions(SelectField selectField)
    {
        _selectField = selectField;
    }

    internal SelectField GetSelector()
    {
        return _selectField;
    }
}
