namespace DraneZo.InteractiveFeatures.Annotations
{
    /// <summary>
    /// Each property maps to one key of the annotation's additional-actions dictionary; the keys
    /// must stay exactly as written.
    /// </summary>
    public sealed class AnnotationActionCollection : BaseActionCollection
    {
        /// <summary>
        /// Gets or sets the action to be performed when the cursor enters
        /// the annotation’s active area.
        /// </summary>
        public PdfAction OnEnter
        {
            get { return getAction("E"); }
            set { setAction("E", value); }
        }

        /// <summary>
        /// Gets or sets the action to be performed when the cursor exits
        /// the annotation’s active area.
        /// </summary>
        public PdfAction OnExit
        {
            get { return getAction("X"); }
            set { setAction("X", value); }
        }

        /// <summary>
        /// Gets or sets the action to be performed when the mouse button is
        /// pressed inside the annotation’s active area.
        /// </summary>
        public PdfAction OnPressMouseBtn
        {
            get { return getAction("D"); }
            set { setAction("D", value); }
        }

        /// <summary>
        /// Gets or sets the action to be performed when the mouse button is
        /// released inside the annotation’s active area.
        /// </summary>
        public PdfAction OnReleaseMouseBtn
        {
            get { return getAction("U"); }
            set { setAction("U", value); }
        }

        /// <summary>
        /// Gets or sets the action to be performed when the annotation 
        /// receives the input focus.
        /// </summary>
        public PdfAction OnReceiveFocus
        {
            get { return getAction("Fo"); }
            set { setAction("Fo", value); }
        }

        /// <summary>
        /// Gets or sets the action to be performed when the page containing 
        /// the annotation is opened.
        /// </summary>
        public PdfAction OnOpenPage
        {
            get { return getAction("PO"); }
            set { setAction("PO", value); }
        }

        /// <summary>
        /// Gets or sets the action to be performed when the page containing 
        /// the annotation is closed.
        /// </summary>
        public PdfAction OnClosePage
        {
            get { return getAction("PC"); }
            set { setAction("PC", value); }
        }

        /// <summary>
        /// Gets or sets the action to be performed when the page containing 
        /// the annotation becomes visible.
        /// </summary>
        public PdfAction OnShowPage
        {
            get { return getAction("PV"); }
            set { setAction("PV", value); }
        }

        /// <summary>
        /// Gets or sets the action to be performed when the page containing 
        /// the annotation is no longer visible on screen
        /// </summary>
        public PdfAction OnHidePage
        {
            get { return getAction("PI"); }
            set { setAction("PI", value); }
        }

        /// <summary>
        /// Gets or sets an action to be performed when the annotation loses 
        /// the input focus.
        /// </summary>
        public PdfAction OnLostFocus
        {
            get { return getAction("Bl"); }
            set { setAction("Bl", value); }
        }

        /// <summary>
        /// Internal API.
        /// </summary>
        internal AnnotationActionCollection(PdfModel.IAnnotationDictionary parent)
            : base(parent)
        { }
    }
}
