/*
 * Holds the settings for a new combo-box field: whether it is editable, its option texts and the
 * selected index.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public class FormComboBoxFieldCreateOptions : FormFieldCreateOptions
    {
        public bool? Editable { get; set; }
        public List<string> Options { get; set; }
        public int? Selected { get; set; }
    }
}
