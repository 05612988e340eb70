/*
 * Pairs a field selector with one FormFieldSetOptions. FormEditor.Set reads both through the
 * internal getters and applies the options to each field the selector accepts.
 */
namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options for setting properties of form fields in a form.
    /// </summary>
    public sealed class FormEditorSetOptions : FormEditorOptions
    {
        readonly SelectField SelectField;
        readonly FormFieldSetOptions SettedOptions;

        /// <summary>
        /// Neither argument is checked for null here.
        /// </summary>
        public FormEditorSetOptions(SelectField selectField, FormFieldSetOptions settedOptions) : base()
        {
            SelectField = selectField;
            SettedOptions = settedOptions;
        }

        internal SelectField GetSelectField()
        {
            return SelectField;
        }

        internal FormFieldSetOptions GetSetOptions()
        {
            return SettedOptions;
        }
    }
}
