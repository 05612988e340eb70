/*
 * Carries a SelectField given by the caller in the remove-fields options, so code that processes
 * them can fetch it through GetSelectField.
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

        internal SelectField GetSelectField()
        {
            return selectField;
        }
    }
}
