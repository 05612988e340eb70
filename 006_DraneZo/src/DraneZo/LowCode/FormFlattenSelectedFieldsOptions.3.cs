/*
 * Chooses which fields FormFlattener flattens: those the stored selector accepts are flattened,
 * and the rest are left as they are.
 */
namespace DraneZo.LowCode
{
    public class FormFlattenSelectedFieldsOptions : FormFlattenerOptions
    {
        private readonly SelectField _selectField;
        public FormFlattenSelectedFieldsOptions(SelectField selectField)
        {
            _selectField = selectField;
        }

        internal SelectField GetFieldSelector() => _selectField;
    }
}
