using DraneZo.Forms;

namespace DraneZo
{
    /// <summary>
    /// Specifies the set of options available for <see cref="Form"/> values and definitions.
    /// </summary>
    public abstract class ExportFieldsOptions
    {
        /// <summary>
        /// False by default, so password text box values are left out unless asked for.
        /// </summary>
        private bool _exportPasswordValue;
        /// <summary>
        /// Null selects every field; a non-null predicate exports only fields it returns true for.
        /// </summary>
        private System.Predicate<Field> _fieldSelector;

        /// <summary>
        /// Gets or sets a value indicating whether property value of <see cref="TextBoxField"/>
        /// should be exported if TextBoxFlags.Password is set. Default is <c>false</c>.
        /// </summary>
        public bool ExportPasswordValue
        {
            get => _exportPasswordValue;
            set => _exportPasswordValue = value;
        }

        /// <summary>
        /// Gets or sets the method that defines a set of criteria used to filter which
        /// PDF form fields will be exported. Default is <c>null</c>, which means that
        /// all fields in form will be exported.
        /// </summary>
        public System.Predicate<Field> FieldSelector
        {
            get => _fieldSelector;
            set => _fieldSelector = value;
        }
    }
}
