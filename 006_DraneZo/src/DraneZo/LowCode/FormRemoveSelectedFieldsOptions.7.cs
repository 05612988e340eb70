/*
 * Remove-options that carry one SelectField, given at construction and handed back unchanged by
 * GetTargetSelectField.
 */
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    public sealed class FormRemoveSelectedFieldsOptions : FormEditorRemoveOptions
    {
        private readonly SelectField selectField;

        public FormRemoveSelectedFieldsOptions(SelectField selectField)
        {
            this.selectField = selectField;
        }

        internal SelectField GetTargetSelectField()
        {
            return selectField;
        }
    }
}
