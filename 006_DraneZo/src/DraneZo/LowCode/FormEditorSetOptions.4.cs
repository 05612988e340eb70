/*
 * Pairs a field selector with one set of field changes for FormEditor's set path, which calls the
 * selector on each field and applies the changes to the fields it accepts.
 */
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// A public class defines operations on the form.
    /// </summary>
    public sealed class FormEditorSetOptions : FormEditorOptions
    {
        private readonly SelectField selectField;
        private readonly FormFieldSetOptions settedOptions;
        /// <summary>
        /// Neither argument is checked for null; both are stored as given and returned by the
        /// getters below.
        /// </summary>
        public FormEditorSetOptions(SelectField selectField, FormFieldSetOptions settedOptions) 
        {
            this.selectField = selectField;
            this.settedOptions = settedOptions;
        }
        internal SelectField GetSelectField()
        {
            return selectField;
        }
        internal FormFieldSetOptions GetSettedFieldOptions()
        {
            return settedOptions;
        }
    }
}
