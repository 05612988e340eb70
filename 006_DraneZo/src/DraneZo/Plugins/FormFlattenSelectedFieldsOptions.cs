/*
 * Flatten options that store a SelectField predicate; FormFlattener flattens only the fields it
 * accepts.
 */
namespace DraneZo.Plugins;

public class FormFlattenSelectedFieldsOptions : FormFlattenerOptions
{
    private readonly SelectField _selectField;

    public FormFlattenSelectedFieldsOptions(SelectField selectField)
    {
        _selectField = selectField;
    }

    internal SelectField SelectField => _selectField;
}
