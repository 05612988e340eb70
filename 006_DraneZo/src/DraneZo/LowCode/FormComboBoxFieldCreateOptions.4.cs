/*
 * Holds the settings for a new combo box field beyond the page and rectangle kept by the base:
 * editability, the option list and a Selected number, each unset while null.
 */
using System.Collections.Generic;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    public class FormComboBoxFieldCreateOptions : FormFieldCreateOptions
    {
        #region Constructor
        public FormComboBoxFieldCreateOptions(int pageNum, Rectangle rect) : base(pageNum, rect)
        {
        }
        #endregion

        #region Properties
        public bool? Editable { get; set; } = null;

        public List<string>? Options { get; set; } = null;

        public int? Selected{ get; set; } = null;
        #endregion
    }
}
