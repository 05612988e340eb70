using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Combo box settings for a new field. Each nullable member stays null until the caller sets
    /// it.
    /// </summary>
    public class FormComboBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Flag. Indicates if combobox is editable.
        /// </summary>
        public bool? Editable { get; set; }
        /// <summary>
        /// Options available for specific combo box.
        /// </summary>
        public List<string> Options { get; set; }
        /// <summary>
        /// Index of option that should be selcted by default.
        /// </summary>
        public int? Selected { get; set; }
    }
}
