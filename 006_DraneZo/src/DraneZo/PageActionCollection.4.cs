namespace DraneZo
{
    /// <summary>
    /// Represents a collection of page action events
    /// </summary>
    public class PageActionCollection : BaseActionCollection
    {
        /// <summary>
        /// Gets or sets the action performed when the page is opened.
        /// </summary>
        public Annotations.PdfAction OnOpen
        {
            // Getter and setter must use the same key, or a stored action would not read back.
            get { return hcqs(StringTable3.fnyf(-1480041128)); }
            set { hcqt(StringTable3.fnyf(-1480041128), value); }
        }

        /// <summary>
        /// Gets or sets the action performed when the page is closed.
        /// </summary>
        public Annotations.PdfAction OnClose
        {
            // This key must differ from OnOpen's, so each event keeps its own dictionary entry.
            get { return hcqs(StringTable3.fnyf(-1480041752)); }
            set { hcqt(StringTable3.fnyf(-1480041752), value); }
        }
    }
}
