/*
 * Holds the settings for a new check box field: the base keeps the page and rectangle, and Checked
 * and Style stay null until set.
 */
using DraneZo.Forms;
namespace DraneZo.LowCode
{
    public class FormCheckBoxFieldCreateOptions : FormFieldCreateOptions
    {
        #region Constructor
        public FormCheckBoxFieldCreateOptions(int pageNum, Rectangle rect) : base(pageNum, rect)
        {
        }
        #endregion

        #region Properties
        public bool? Checked { get; set; } = null;

        public BoxStyle? Style { get; set; } = null;
        #endregion
    }
}
