/*
 * Pairs a field selector with one set of new field settings, and FormEditor applies those settings
 * to each field whose selector call returns true.
 */
namespace DraneZo.LowCode;

public sealed class FormEditorSetOptions : FormEditorOptions
{
    private readonly SelectField _selectField;
    private readonly FormFieldSetOptions _settedOptions;

    public FormEditorSetOptions(SelectField selectField, FormFieldSetOptions settedOptions)
    {
        _selectField = selectField;
        _settedOptions = settedOptions;
    }

    internal SelectField GetSelector()
    {
        return _selectField;
    }

    internal FormFieldSetOptions GetNewOptions()
    {
        return _settedOptions;
    }
}
