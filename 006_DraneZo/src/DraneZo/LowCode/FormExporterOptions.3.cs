/*
 * Base for exporter options; stores the field selector that decides which fields are exported.
 */
namespace DraneZo.LowCode
{
    public abstract class FormExporterOptions : FormOptions
    {
        private readonly SelectField _selectField;
        protected FormExporterOptions(SelectField selectField)
        {
            _selectField = selectField;
        }

        internal SelectField GetFieldSelector() => _selectField;
    }
}
