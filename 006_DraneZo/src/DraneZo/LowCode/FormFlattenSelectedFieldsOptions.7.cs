/*
 * Flattener options that carry a selector, and FormFlattener flattens only the fields for which
 * the selector returns true.
 */
namespace DraneZo.LowCode;

public class FormFlattenSelectedFieldsOptions : FormFlattenerOptions
{
    private readonly SelectField _selectField;

    public FormFlattenSelectedFieldsOptions(SelectField selectField)
    {
        _selectField = selectField;
    }

    internal SelectField GetSelector()
    {
        return _selectField;
    }
}
