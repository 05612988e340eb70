using DraneZo.Forms;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Combobox field settings when creating a form
    /// </summary>
    public class FormComboBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Combobox field creation options
        /// </summary>
        /// <param name="pageNum">
        /// The page number of the form where the field is to be created.
        /// </param>
        /// <param name="rect">
        /// The size and position of the field.
        /// </param>
        public FormComboBoxFieldCreateOptions(int pageNum, Rectangle rect) : base(pageNum, rect)
        {
        }

        /// <summary>
        /// Combobox field editing option settings.
        /// True - the field can be edited
        /// False - the field is uneditable
        /// </summary>
        public bool? Editable { get; set; }

        /// <summary>
        /// Combobox field options.
        /// </summary>
        public List<string> Options { get; set; }

        /// <summary>
        /// The index of the selected option.
        /// It is Null if there are no options selected.
        /// </summary>
        public int? Selected { get; set; }
    }
}
