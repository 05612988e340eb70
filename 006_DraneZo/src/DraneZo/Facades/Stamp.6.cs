using System;
using System.IO;
using DraneZo.Text;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents a stamp to be applied to pages of PDF document.
    /// </summary>
    public sealed class Stamp
    {
        private int[] _pages;

        private int _pageNumber;

        private int _boundPageNumber;

        private FormattedText _formattedText;

        private Stream _imageStream;

        private string _imageFile;

        private string _pdfFile;

        private Stream _pdfStream;

        private Page _page;

        private double _originX;

        private double _originY;

        /// <summary>
        /// Width and height start at -1 to mean "not set". BuildStamp applies only positive values,
        /// so -1, zero or a negative size keeps the image's own dimensions.
        /// </summary>
        private double _imageWidth = -1.0;

        private double _imageHeight = -1.0;

        private double _opacity = 1.0;

        private bool _isBackground;

        private float _rotation;

        private int _stampId;

        private int _quality = 100;

        private BlendingColorSpace _blendingSpace;

        private TextState _textState;

        /// <summary>
        /// Gets or sets stamp's unique identifier.
        /// </summary>
        public int StampId
        {
            get
            {
                return _stampId;
            }
            set
            {
                // Zero stays reserved for "no id assigned", because BuildStamp passes the id to
                // the stamp only when it is greater than zero.
                if (value <= 0)
                {
                    throw new Exception((StringTable.GetString(-701937295)));
                }
                _stampId = value;
            }
        }

        /// <summary>
        /// Gets or sets the quality of stamp image. From 0 to 100.
        /// </summary>
        public int Quality
        {
            get
            {
                return _quality;
            }
            set
            {
                if (value >= 0 && value <= 100)
                {
                    _quality = value;
                    return;
                }

                throw new ArgumentException(StringTable.GetString(-701937324));
            }
        }

        /// <summary>
        /// Gets or sets the transparency of the stamp. Allowed values: from 0 to 1.
        /// </summary>
        public float Opacity
        {
            get
            {
                return (float)_opacity;
            }
            set
            {
                // Out-of-range values are clamped, not rejected: 1.5 becomes 1 and -0.2 becomes 0.
                if (value < 0)
                {
                    _opacity = 0.0;
                }
                else if (value > 1)
                {
                    _opacity = 1.0;
                }
                else
                {
                    _opacity = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the page number of bound PDF file.
        /// </summary>
        public int PageNumber
        {
            get
            {
                return _pageNumber;
            }
            set
            {
                _pageNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the pages that should receive the stamp.
        /// </summary>
        public int[] Pages
        {
            get
            {
                return _pages;
            }
            set
            {
                _pages = value;
            }
        }

        /// <summary>
        /// Gets or sets the angle of rotation.
        /// </summary>
        public float Rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                _rotation = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the stamp should be placed in the foreground or in the background.
        /// </summary>
        public bool IsBackground
        {
            get
            {
                return _isBackground;
            }
            set
            {
                _isBackground = value;
            }
        }

        /// <summary>
        /// Gets or sets the color space used for blending operations. If not set then stamp color space is equal to the page color space.
        /// </summary>
        public BlendingColorSpace BlendingSpace
        {
            get
            {
                return _blendingSpace;
            }
            set
            {
                _blendingSpace = value;
            }
        }

        /// <summary>
        /// Binds the document in PDF format to the stamp.
        /// </summary>
        /// <param name="pdfFile">PDF document to be bound to the stamp.</param>
        /// <param name="pageNumber">Number of page of a PDF document.</param>
        public void BindPdf(string pdfFile, int pageNumber)
        {
            // Reset clears any earlier image, logo or page binding, so only one content source is
            // active. Placement, opacity, rotation, quality, id and text state are kept.
            Reset();
            _pdfFile = pdfFile;
            // The page number is not checked here. LoadPage checks it against the document's page
            // count when BuildStamp runs.
            _boundPageNumber = pageNumber;
        }

        /// <summary>
        /// Binds the document in PDF format to the stamp.
        /// </summary>
        /// <param name="pdfStream">The stream you want to load from. The stream must support seeking.</param>
        /// <param name="pageNumber">Number of page of a PDF document.</param>
        public void BindPdf(Stream pdfStream, int pageNumber)
        {
            Reset();
            _pdfStream = pdfStream;
            _boundPageNumber = pageNumber;
        }

        /// <summary>
        /// Binds an image to the stamp.
        /// </summary>
        /// <param name="imageFile">Path to the image file to use as a stamp.</param> 
        public void BindImage(string imageFile)
        {
            Reset();
            _imageStream = null;
            _imageFile = imageFile;
        }

        /// <summary>
        /// Binds a logo to the stamp. The logo is a formatted text.
        /// </summary>
        /// <param name="formattedText">The formatted text (logo) to be used as a stamp.</param>
        public void BindLogo(FormattedText formattedText)
        {
            // A logo takes precedence over any image or PDF page in BuildStamp.
            Reset();
            _formattedText = formattedText;
        }

        /// <summary>
        /// Binds the text state that should be used for displaying text.
        /// </summary>
        /// <param name="textState">The text state description.</param>
        public void BindTextState(global::DraneZo.Text.TextState textState)
        {
            // Reset does not clear the text state, so it carries over to any logo bound later.
            _textState = textState;
        }

        /// <summary>
        /// Sets the coordinates of left upper corner of the stamp on a page of PDF document.
        /// </summary>
        /// <param name="originX">The x-axis coordinate.</param>
        /// <param name="originY">The y-axis coordinate.</param>
        public void SetOrigin(float originX, float originY)
        {
            _originX = originX;
            _originY = originY;
        }

        /// <summary>
        /// Sets the size of image stamp.
        /// </summary>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        public void SetImageSize(float width, float height)
        {
            _imageWidth = width;
            _imageHeight = height;
        }

        /// <summary>
        /// Binds an image to the stamp.
        /// </summary>
        /// <param name="image">Stream containing an image that should be used as a stamp.</param> 
        public void BindImage(Stream image)
        {
            Reset();
            _imageFile = null;
            _imageStream = image;
        }

        /// <summary>
        /// Chooses the stamp kind in a fixed order: logo, then image (a stream before a file path),
        /// then the bound PDF page. The bound PDF is opened again on each call. If nothing is
        /// bound, this throws ArgumentException.
        /// </summary>
        internal global::DraneZo.Stamp BuildStamp()
        {
            if (_pdfStream != null)
            {
                LoadPage(new Document(_pdfStream), _boundPageNumber);
            }
            else if (_pdfFile != null)
            {
                LoadPage(new Document(_pdfFile), _boundPageNumber);
            }
            global::DraneZo.Stamp stamp = null;
            if (_formattedText != null)
            {
                stamp = new TextStamp(_formattedText);
                // The text state is applied first. The color, background, font and size from the
                // formatted text are then written over it, so those four always come from the
                // formatted text.
                if (_textState != null)
                {
                    (stamp as TextStamp).TextState.ApplyChangesFrom(_textState);
                }
                (stamp as TextStamp).TextState.ForegroundColor = global::DraneZo.Color.FromRgb(_formattedText.GetTextColor());
                (stamp as TextStamp).TextState.BackgroundColor = global::DraneZo.Color.FromRgb(_formattedText.GetBackgroundColor());
                (stamp as TextStamp).TextState.Font = _formattedText.GetFont();
                (stamp as TextStamp).TextState.FontSize = _formattedText.GetFontSize();
            }
            else if (_imageStream != null || _imageFile != null)
            {
                // A stream takes precedence over a file path when both are set.
                if (_imageStream != null)
                {
                    stamp = new ImageStamp(_imageStream);
                }
                else if (_imageFile != null)
                {
                    stamp = new ImageStamp(_imageFile);
                }
                if (_imageWidth > 0.0)
                {
                    (stamp as ImageStamp).Width = _imageWidth;
                }
                if (_imageHeight > 0.0)
                {
                    (stamp as ImageStamp).Height = _imageHeight;
                }
                (stamp as ImageStamp).Quality = Quality;
            }
            else
            {
                // The page is set only when a PDF was bound with a valid page number.
                if (_page == null)
                {
                    throw new ArgumentException(StringTable.GetString(-701937405));
                }
                stamp = new PdfPageStamp(_page);
            }
            // These placement and appearance settings apply the same way to text, image and page
            // stamps.
            stamp.XIndent = _originX;
            stamp.YIndent = _originY;
            stamp.Opacity = _opacity;
            stamp.Background = IsBackground;
            stamp.RotateAngle = _rotation;
            // An id of zero means none was assigned, so the stamp keeps its own id.
            if (_stampId > 0)
            {
                stamp.setStampId(StampId);
            }
            return stamp;
        }

        /// <summary>
        /// Clears every content source and the bound page number. Placement, appearance, quality,
        /// id, text state and the target pages are left unchanged.
        /// </summary>
        private void Reset()
        {
            _imageStream = null;
            _imageFile = null;
            _formattedText = null;
            _page = null;
            _pdfStream = null;
            _pdfFile = null;
            _boundPageNumber = 0;
        }

        /// <summary>
        /// Page numbers are 1-based and must lie between 1 and the document's page count. Any other
        /// value throws.
        /// </summary>
        private void LoadPage(Document pdf, int pageNumber)
        {
            if (pageNumber < 1 || pageNumber > pdf.Pages.Count)
            {
                pdf.Dispose();
                throw new Exception((StringTable.GetString(-701936910)));
            }
            _page = pdf.Pages.GetPage(pageNumber);
        }
    }
}
