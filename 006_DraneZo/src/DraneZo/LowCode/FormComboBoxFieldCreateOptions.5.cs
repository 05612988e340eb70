using DraneZo.Forms;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options for creating a form ComboBox field.
    /// </summary>
    public class FormComboBoxFieldCreateOptions : FormFieldCreateOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormComboBoxFieldCreateOptions"/> class.
        /// </summary>
        /// <param name="pageNum">The page number.</param>
        /// <param name="rect">The rectangle.</param>
        public FormComboBoxFieldCreateOptions(int pageNum, Rectangle rect) : base(pageNum, rect)
        {
        }

        /// <summary>
        /// Null means the option was left unset. The setter accepts any value without checks.
        /// </summary>
        bool? _editable;

        /// <summary>
        /// Gets or sets whether the ComboBox field is editable.
        /// </summary>
        public bool? Editable
        {
            get => _editable;
            set => _editable = value;
        }

        /// <summary>
        /// The list is kept by reference, so later changes to it by the caller show through here.
        /// </summary>
        List<string> _options;

        /// <summary>
        /// Gets or sets the list of options for the ComboBox field.
        /// </summary>
        public List<string> Options
        {
            get => _options;
            set => _options = value;
        }

        /// <summary>
        /// Meant as an index into Options. Nothing here checks that it falls inside that list's
        /// range.
        /// </summary>
        int? _selected;

        /// <summary>
        /// Gets or sets the index of the selected option.
        /// </summary>
        public int? Selected
        {
            get => _selected;
            set => _selected = value;
        }
    }
}
