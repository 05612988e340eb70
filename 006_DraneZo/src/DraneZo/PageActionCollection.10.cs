namespace DraneZo {
    /// <summary>
    /// Exposes two page actions as properties, each stored in the base collection under its own key
    /// string.
    /// </summary>
    public class PageActionCollection : BaseActionCollection {
        /// <summary>
        /// The getter and setter look up the same key, so a value set here is the one read back.
        /// </summary>
        public DraneZo.Annotations.PdfAction OnOpen { get { return GetAction(StringTable.GetString(1814947006)); } set { SetAction(StringTable.GetString(1814947006), value); } }
        public DraneZo.Annotations.PdfAction OnClose { get { return GetAction(StringTable.GetString(1814947054)); } set { SetAction(StringTable.GetString(1814947054), value); } }
    }
}
