/*
 * Holds a field selector passed in at construction; GetSelectField returns that same instance,
 * which the constructor sets and nothing replaces.
 */
namespace DraneZo.Plugins
{
    public sealed class FormRemoveSelectedFieldsOptions : FormEditorRemoveOptions
    {
        private readonly SelectField m_selectField;

        public FormRemoveSelectedFieldsOptions(SelectField selectField)
        {
            this.m_selectField = selectField;
        }

        internal SelectField GetSelectField()
        {
            return this.m_selectField;
        }
    }
}
