/*
 * Holds a field selector for flattening; FormFlattener calls GetSelectField and flattens each form
 * field for which the selector's Invoke returns true.
 */
using Resources = DraneZo.Plugins.Resources.Properties.Resources;

namespace DraneZo.Plugins
{
    public class FormFlattenSelectedFieldsOptions : FormFlattenerOptions
    {
        private readonly SelectField m_selectField;

        public FormFlattenSelectedFieldsOptions(SelectField selectField)
        {
            this.m_selectField = selectField;
        }

        internal SelectField GetSelectField()
        {
            return this.m_selectField;
        }
    }
}
