namespace DraneZo.LowCode
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents options that are required to create a ComboBox using FormEditor.
    /// </summary>
    public class FormComboBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether the text of editable (combo) box can be changed by the user.
        /// </summary>
        public bool? Editable { get; set; }

        /// <summary>
        /// Gets or sets list of field options. Each item represents visible and exported value.
        /// For example, "Option1". In addition it can contain breaking line symbol, delimiter symbol and export value. "Option1\OptionValue,Option2\OptionValue".
        /// </summary>
        public List<string> Options { get; set; }

        /// <summary>
        /// Gets or sets index of selected options.
        /// </summary>
        public int? Selected { get; set; }
    }
}
