/*
 * Remove options that store a SelectField predicate given at construction and expose it only
 * internally.
 */
namespace DraneZo.Plugins;

public sealed class FormRemoveSelectedFieldsOptions : FormEditorRemoveOptions
{
    private readonly SelectField _selectField;

    public FormRemoveSelectedFieldsOptions(SelectField selectField)
    {
        _selectField = selectField;
    }

    internal SelectField SelectField => _selectField;
}
