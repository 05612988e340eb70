/*
 * Pairs a field selector with the settings to apply to the fields it picks. The settings may be a
 * combo-box or text-box subclass of PdfFormFieldSetOptions, whose own ApplyTo overrides then take
 * effect. Both values are fixed at construction.
 */
namespace DraneZo.Plugins
{
    public sealed class PdfFormSetFieldOptions : PdfFormOptions
    {
        private readonly SelectField selectField;


        private readonly PdfFormFieldSetOptions settedOptions;


        public PdfFormSetFieldOptions(SelectField selectField, PdfFormFieldSetOptions settedOptions)
        {
            this.selectField = selectField;
            this.settedOptions = settedOptions;
        }


        public SelectField GetSelectFieldDelegate
        {
            get
            {
                return selectField;
            }
        }


        public PdfFormFieldSetOptions GetSettedOptions
        {
            get
            {
                return settedOptions;
            }
        }
    }
}
