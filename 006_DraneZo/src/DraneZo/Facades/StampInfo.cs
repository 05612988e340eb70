using System;
using DraneZo.Text;

namespace DraneZo.Facades
{
    /// <summary>
    /// Class represents preparation information about the stamp.
    /// </summary>
    public sealed class StampInfo
    {
        /// <summary>
        /// Image-based info: the XForm stays null, so Form is null and Text returns an empty
        /// string.
        /// </summary>
        internal StampInfo(int id, StampType stampType, int indexOnPage, Rectangle rect, System.Drawing.Image image, bool isVisible)
        {
            _id = id;
            _stampType = stampType;
            _indexOnPage = indexOnPage;
            _rect = rect;
            _image = image;
            _visible = isVisible;
        }

        /// <summary>
        /// Form-based info: Image stays null, and Text extracts its content from this form.
        /// </summary>
        internal StampInfo(int id, StampType stampType, int indexOnPage, Rectangle rect, XForm xForm, bool isVisible)
        {
            _id = id;
            _stampType = stampType;
            _indexOnPage = indexOnPage;
            _rect = rect;
            _xform = xForm;
            _visible = isVisible;
        }

        /// <summary>
        /// Returns the ID of the stamp.
        /// </summary>
        public int StampId
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// Returns the index of the stamp on the page.
        /// </summary>
        public int IndexOnPage
        {
            get
            {
                return _indexOnPage;
            }
        }

        /// <summary>
        /// Returns the type of the stamp.
        /// </summary>
        public StampType StampType
        {
            get
            {
                return _stampType;
            }
        }

        /// <summary>
        /// Gets stamp's size and position. 
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                return _rect;
            }
        }

        /// <summary>
        /// Gets Image object associated with the Stamp. It will be null for stamps other than ImageStamp type.
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                return _image;
            }
        }

        /// <summary>
        /// Gets XForm object associated with the Stamp. It will be null for stamps other than ImageStamp and PdfPageStamp types.
        /// </summary>
        public XForm Form
        {
            get
            {
                return _xform;
            }
        }

        /// <summary>
        /// Gets text extracted from out the XForm object.
        /// </summary>
        public string Text
        {
            get
            {
                // Text is extracted on every read by running a new TextAbsorber over the form, and
                // no result is cached. Without a form the result is an empty string, never null.
                if (Form != null)
                {
                    TextAbsorber abs = new TextAbsorber();
                    abs.Visit(Form);
                    return abs.Text;
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets value indicating if stamp visible on the page.
        /// </summary>
        public bool Visible
        {
            get
            {
                return _visible;
            }
        }

        /// <summary>
        /// These fields are set only by the constructors, so callers see a read-only snapshot.
        /// </summary>
        private int _id;
        private int _indexOnPage;
        private StampType _stampType;
        private Rectangle _rect;
        private System.Drawing.Image _image;
        private XForm _xform;
        private bool _visible;
    }
}
