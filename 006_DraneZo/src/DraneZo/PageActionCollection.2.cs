namespace DraneZo
{
    using DraneZo.Annotations;

    /// <summary>
    /// Represents a collection of page actions.
    /// </summary>
    public class PageActionCollection : BaseActionCollection
    {
        /// <summary>
        /// Gets or sets action, that is performed when opening the page.
        /// </summary>
        public PdfAction OnOpen
        {
            // Getter and setter must pass the same key, so an action stored here is the one read
            // back.
            get => GetAction(StringTable5.Lookup(-844883891));
            set => SetAction(StringTable5.Lookup(-844883891), value);
        }

        /// <summary>
        /// Gets or sets action, that is performed when closing the page.
        /// </summary>
        public PdfAction OnClose
        {
            // This key differs from OnOpen's, keeping the close action in its own entry.
            get => GetAction(StringTable5.Lookup(-844881923));
            set => SetAction(StringTable5.Lookup(-844881923), value);
        }
    }
}
