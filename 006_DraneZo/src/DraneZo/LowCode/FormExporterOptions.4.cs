/*
 * Base for export options that keeps the field selector given by a subclass and hands it to the
 * exporter through GetFieldSelector.
 */
namespace DraneZo.LowCode
{
    public abstract class FormExporterOptions : FormOptions
    {
        private readonly SelectField selectField;
        protected FormExporterOptions(SelectField selectField)
        {
            this.selectField = selectField;
        }
        internal SelectField GetFieldSelector()
        {
            return selectField;
        }
    }
}
