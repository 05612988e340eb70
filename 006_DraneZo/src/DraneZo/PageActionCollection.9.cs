using System;
using System.Linq;
using System.Text;

using DraneZo.Annotations;

namespace DraneZo
{
    /// <summary>
    /// Represents collection for Actions associated with the Page
    /// </summary>
    public class PageActionCollection : BaseActionCollection
    {
        /// <summary>
        /// PDF Action which is performed when a page opens,
        /// including resuming it from a previously saved session.
        /// </summary>
        public PdfAction OnOpen
        {
            get
            {
                // Getter and setter must pass the same resource id so that an action stored
                // through OnOpen is the one read back from the page's action dictionary.
                return this.GetPdfActionProperty(ResourceStrings.GetString(9069541));
            }
            set
            {
                this.SetPdfActionProperty(ResourceStrings.GetString(9069541), value);
            }
        }

        /// <summary>
        /// PDF Action which is performed when a page closes, 
        /// including as a result of quitting a session or choosing another file to open. 
        /// This applies to document pages, not annotations 
        /// </summary>
        public PdfAction OnClose
        {
            get
            {
                // OnClose uses a different resource id from OnOpen; keep its getter and setter on
                // the same id.
                return this.GetPdfActionProperty(ResourceStrings.GetString(9069365));
            }
            set
            {
                this.SetPdfActionProperty(ResourceStrings.GetString(9069365), value);
            }
        }
    }
}
