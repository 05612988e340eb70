namespace DraneZo
{
    /// <summary>
    /// Represents a collection of page actions, 
    /// enabling management of actions triggered by page events.
    /// </summary>
    public class PageActionCollection : BaseActionCollection
    {
        #region Properties

        /// <summary>
        /// Gets or sets the action triggered on page opening.
        /// </summary>
        public DraneZo.Annotations.PdfAction OnOpen
        {
            // The getter and setter must pass the same resource key, or an action set here would
            // not be read back.
            get { return GetAction(ResourceStrings.GetString(936799010)); }
            set { SetAction(ResourceStrings.GetString(936799010), value); }
        }

        /// <summary>
        /// Gets or sets the action triggered on page closing.
        /// </summary>
        public DraneZo.Annotations.PdfAction OnClose
        {
            // Uses a different key from OnOpen, so open and close actions stay separate.
            get { return GetAction(ResourceStrings.GetString(936799058)); }
            set { SetAction(ResourceStrings.GetString(936799058), value); }
        }

        #endregion
    }
}
