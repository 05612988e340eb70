namespace DraneZo.Facades
{
    /// <summary>
    /// Represents identifiable parameters of stamps added to documents.
    /// </summary>
    public sealed partial class StampInfo
    {
        private int stampId;

        private int indexOnPage;

        private StampType stampType;

        private Rectangle rectangle;

        private XForm form;

        private bool visible;

        /// <summary>
        /// Form stays null here, so Text returns an empty string for stamps built this way.
        /// </summary>
        internal StampInfo(int stampId, StampType stampType, int indexOnPage, Rectangle rectangle, System.Drawing.Image image, bool visible)
        {
            this.stampId = stampId;
            this.stampType = stampType;
            this.indexOnPage = indexOnPage;
            this.rectangle = rectangle;
            this.image = image;
            this.visible = visible;
        }

        /// <summary>
        /// The image is left unassigned in this constructor. Text is read from the form.
        /// </summary>
        internal StampInfo(int stampId, StampType stampType, int indexOnPage, Rectangle rectangle, XForm form, bool visible)
        {
            this.stampId = stampId;
            this.stampType = stampType;
            this.indexOnPage = indexOnPage;
            this.rectangle = rectangle;
            this.form = form;
            this.visible = visible;
        }

        /// <summary>
        /// Gets the stamp identifier
        /// </summary>
        public int StampId
        {
            get
            {
                return this.stampId;
            }
        }

        /// <summary>
        /// Gets position of stamp in page annotation collection
        /// </summary>
        public int IndexOnPage
        {
            get
            {
                return this.indexOnPage;
            }
        }

        /// <summary>
        /// Gets stamp type: either Image or Text
        /// </summary>
        public StampType StampType
        {
            get
            {
                return this.stampType;
            }
        }

        /// <summary>
        /// Gets native PDF rectangle of stamp
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                return this.rectangle;
            }
        }

        /// <summary>
        /// Gets image object associated with selected stamp
        /// </summary>
        public DraneZo.Drawing.PdfImage Image
        {
            get
            {
                // A new PdfImage is created on every read of this property.
                return new DraneZo.Drawing.PdfImage(this.image);
            }
        }

        /// <summary>
        /// Gets XForm object associated with selected stamp
        /// </summary>
        public XForm Form
        {
            get
            {
                return this.form;
            }
        }

        /// <summary>
        /// Gets text of stamp if StampType==StampType.Text
        /// </summary>
        public string Text
        {
            get
            {
                // Text is extracted again on every read by running a TextAbsorber over the form.
                // Without a form the result is an empty string.
                if (this.Form != null)
                {
                    DraneZo.Text.TextAbsorber absorber = new DraneZo.Text.TextAbsorber();
                    absorber.Visit(this.Form);
                    return absorber.Text;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets visibility of this stamp
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.visible;
            }
        }
    }
}
