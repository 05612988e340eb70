using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Flattens only the fields for which the predicate returns true; it is called once per form
    /// field.
    /// </summary>
    public class FormFlattenSelectedFieldsOptions : FormFlattenerOptions
    {
        private readonly SelectField selectField;

        /// <summary>
        /// Creates instance of <see cref="FormFlattenSelectedFieldsOptions"/>.
        /// </summary>
        /// <param name="selectField">Predicate that determines that specified field should be flattened, or not.</param>
        public FormFlattenSelectedFieldsOptions(SelectField selectField)
        {
            // Stored without a null check.
            this.selectField = selectField;
        }

        internal SelectField GetSelectField()
        {
            return selectField;
        }
    }
}
