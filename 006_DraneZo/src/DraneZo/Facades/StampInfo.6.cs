using System.Drawing;
using DraneZo.Text;

namespace DraneZo.Facades
{
    /// <summary>
    /// Defines some information properties of the specified PDF document stamp.
    /// </summary>
    public sealed class StampInfo
    {
        private int _stampId;

        private int _indexOnPage;

        private StampType _stampType;

        private Rectangle _rectangle;

        private System.Drawing.Image _image;

        private XForm _form;

        private bool _visible;

        /// <summary>
        /// The image constructor leaves the form null, so Text returns an empty string for these
        /// stamps.
        /// </summary>
        internal StampInfo(int stampId, StampType type, int indexOnPage, Rectangle rect, System.Drawing.Image image, bool visible)
        {
            _stampId = stampId;
            _stampType = type;
            _indexOnPage = indexOnPage;
            _rectangle = rect;
            _image = image;
            _visible = visible;
        }

        /// <summary>
        /// The form constructor leaves Image null. Only Text and Form carry the stamp's content.
        /// </summary>
        internal StampInfo(int stampId, StampType type, int indexOnPage, Rectangle rect, XForm form, bool visible)
        {
            _stampId = stampId;
            _stampType = type;
            _indexOnPage = indexOnPage;
            _rectangle = rect;
            _form = form;
            _visible = visible;
        }

        /// <summary>
        /// Gets the unique identifier of a PDF document stamp.
        /// </summary>
        public int StampId
        {
            get
            {
                return _stampId;
            }
        }

        /// <summary>
        /// Gets the index of a stamp on a page. The index is 1 based.
        /// </summary>
        public int IndexOnPage
        {
            get
            {
                return _indexOnPage;
            }
        }

        /// <summary>
        /// Gets the type of the stamp.
        /// </summary>
        public StampType StampType
        {
            get
            {
                return _stampType;
            }
        }

        /// <summary>
        /// Gets the rectangle within the page that stamp is applied to. 
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                return _rectangle;
            }
        }

        /// <summary>
        /// Gets the bitmap image that serves as a stamp.
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                return _image;
            }
        }

        /// <summary>
        /// Gets the XForm object containing a stamp that is a part of a PDF document.
        /// </summary>
        public XForm Form
        {
            get
            {
                return _form;
            }
        }

        /// <summary>
        /// Gets the textual description of a page atart from the stamp.
        /// </summary>
        public string Text
        {
            get
            {
                // Text comes only from the form. Without a form, this returns an empty string,
                // never null.
                if (Form != null)
                {
                    // A new absorber walks the form on every read. The result is not cached, so
                    // repeated reads repeat the extraction.
                    TextAbsorber textAbsorber = new TextAbsorber();
                    textAbsorber.Visit(Form);
                    return textAbsorber.Text;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a flag indicates whether a stamp is rendered during saving the PDF document to a file or stream or not.
        /// </summary>
        public bool Visible
        {
            get
            {
                return _visible;
            }
        }
    }
}
