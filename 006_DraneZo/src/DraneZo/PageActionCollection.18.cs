using DraneZo.Annotations;

namespace DraneZo
{
    /// <summary>
    /// Class representing collection of actions associated with a page.
    /// </summary>
    public class PageActionCollection : BaseActionCollection
    {
        /// <summary>
        /// Gets or sets the action to be performed when the page is opened. This action is also executed when the page is coming to be visible again after another page above it is closed.
        /// </summary>
        public PdfAction OnOpen
        {
            get
            {
                // Getter and setter must pass the same string table id, because the action is
                // stored and read back under that single key in the shared action store.
                return GetAction(StringTable.GetString(-702447503));
            }

            set
            {
                SetAction(StringTable.GetString(-702447503), value);
            }
        }

        /// <summary>
        /// Gets or sets the action to be performed when the page is closed. This action is also executed before another page becomes visible.
        /// </summary>
        public PdfAction OnClose
        {
            get
            {
                // A different key id from OnOpen keeps the two actions apart in the shared store.
                return GetAction(StringTable.GetString(-702447455));
            }

            set
            {
                SetAction(StringTable.GetString(-702447455), value);
            }
        }
    }
}
