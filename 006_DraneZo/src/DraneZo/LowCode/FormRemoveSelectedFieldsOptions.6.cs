using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Removes only the fields for which the predicate returns true. The predicate is stored
    /// without a null check.
    /// </summary>
    public sealed class FormRemoveSelectedFieldsOptions : FormEditorRemoveOptions
    {
        private readonly SelectField selectField;

        /// <summary>
        /// Creates instance of <see cref="FormRemoveSelectedFieldsOptions"/>.
        /// </summary>
        /// <param name="selectField">Predicate that determines that specified field should be removed, or not.</param>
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
