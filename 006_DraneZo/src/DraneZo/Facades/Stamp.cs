using System;
using System.IO;
using DraneZo.Drawing;
using DraneZo.Text;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents the stamp, which can be added on the <see cref="PdfFileStamp" /> object.
    /// </summary>
    public sealed class Stamp
    {
        private int[] _pages;
        private int _pageNumber;
        private int _pdfPageNumber;
        private FormattedText _formattedText;
        private Stream _image;
        private string _imageFile;
        private string _pdfFile;
        private Stream _pdfStream;
        private Page _pdfPage;
        private double _xIndent;
        private double _yIndent;
        /// <summary>
        /// -1 marks width and height as unset. CreateStamp copies only positive values, so the
        /// image keeps its own size until SetImageSize gets values above zero.
        /// </summary>
        private double _height = -1;
        private double _width = -1;
        /// <summary>
        /// Kept as a double and held within 0..1 by the Opacity setter. The getter narrows it to
        /// float.
        /// </summary>
        private double _opacity = 1;
        private bool _background;
        private float _rotation;
        private int _stampCustomId;
        private int _imageQuality = 100;
        private BlendingColorSpace _blendingSpace;
        private TextState _textState;

        /// <summary>
        /// Gets or sets the ID of the stamp.
        /// </summary>
        /// <value>
        /// The default value is 0.
        /// </value>
        public int StampId
        {
            get
            {
                return _stampCustomId;
            }
            set
            {
                // Zero is the unset state, so only positive IDs are accepted. CreateStamp passes
                // an ID on to the stamp only when one was set here.
                if (value <= 0)
                    throw new Exception("Stamp ID must be a natural number");
                _stampCustomId = value;
            }
        }

        /// <summary>
        /// Gets or sets image quality.
        /// It is taken into account when Stamp is added to a pdf document and does not affect the size of the stamp.
        /// </summary>
        /// <remarks>
        /// Image quality is responsible quality of compression. Allowable values from 0 to 100 percent, where 100 is the maximum quality.
        /// </remarks>
        /// <value>
        /// Quality value, from 0 to 100. Value 100 corresponds to the best quality.
        /// </value>
        public int Quality
        {
            get
            {
                return _imageQuality;
            }
            set
            {
                // Out-of-range quality is rejected with an exception, unlike Opacity, which
                // clamps.
                if (value < 0 || value > 100)
                    throw
                        new ArgumentException(
                            "Quality value is incorrect! Quality value must be from 0 to 100, where 100 is the best quality.");
                _imageQuality = value;
            }
        }

        /// <summary>
        /// Gets or sets opacity of the stamp.
        /// </summary>
        /// <remarks>
        /// Allowable interval of values from 0 to 1.
        /// </remarks>
        /// <value>
        /// Visibility of the watermark on a scale from 0 to 1.
        /// </value>
        public float Opacity
        {
            get
            {
                return (float)_opacity;
            }
            set
            {
                // Out-of-range values are clamped instead of rejected: 1.5 is stored as 1 and -0.2
                // as 0.
                if (value < 0)
                    _opacity = 0;
                else if (value > 1)
                    _opacity = 1;
                else
                    _opacity = value;
            }
        }

        /// <summary>
        /// The number of the page on which the watermark will be added.
        /// </summary>
        /// <remarks>
        /// The default value is 0.
        /// </remarks>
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
        /// Gets or sets the set of pages to which the stamp will be applied. START FROM 1.
        /// </summary>
        /// <remarks>
        /// The default value is null.
        /// </remarks>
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
        /// Gets or sets the rotation angle of the stamp.
        /// </summary>
        /// <remarks>
        /// The default value is 0.
        /// </remarks>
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
        /// Sets the background watermark or not.
        /// </summary>
        /// <remarks>
        /// The default value is false.
        /// </remarks>
        public bool IsBackground
        {
            get
            {
                return _background;
            }
            set
            {
                _background = value;
            }
        }

        /// <summary>
        /// Gets or sets blending color space.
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
        /// Adds PDF into the Stamp object.
        /// </summary>
        /// <param name="pdfFile">The path to pdf document in file system.</param>
        /// <param name="pageNumber">The number of the page in the document to which the text is added.</param>
        public void BindPdf(string pdfFile, int pageNumber)
        {
            // Drops any earlier text, image or pdf source so this pdf becomes the stamp's
            // content. The page number is checked only when CreateStamp loads the document, so a
            // bad number fails there, not here.
            clear();
            _pdfFile = pdfFile;
            _pdfPageNumber = pageNumber;
        }

        /// <summary>
        /// Adds PDF into the Stamp object.
        /// </summary>
        /// <param name="pdfStream">The stream containing document.</param>
        /// <param name="pageNumber">The number of the page in the document to which the text is added.</param>
        public void BindPdf(System.IO.Stream pdfStream, int pageNumber)
        {
            // The stream is stored, not read here. It is loaded each time CreateStamp runs, so it
            // must stay readable until then.
            clear();
            _pdfStream = pdfStream;
            _pdfPageNumber = pageNumber;
        }


        /// <summary>
        /// Adds an image file to the stamp
        /// </summary>
        /// <param name="imageFile">A picture in the local file system for stamping</param>
        public void BindImage(string imageFile)
        {
            clear();
            _image = null;
            _imageFile = imageFile;
        }

        /// <summary>
        /// Adds the formatted text to the stamp.
        /// </summary>
        /// <param name="formattedText">Object containing formatted text.</param>
        public void BindLogo(FormattedText formattedText)
        {
            clear();
            _formattedText = formattedText;
        }

        /// <summary>
        /// Use the setting of the TextState
        /// </summary>
        /// <param name="textState">TextState containing the parameters</param>
        public void BindTextState(TextState textState)
        {
            // Does not clear other sources. The state is used only when formatted text is bound,
            // and only for settings that CreateStamp does not overwrite from that text.
            this._textState = textState;
        }

        /// <summary>
        /// Sets the coordinates for placing the stamp
        /// </summary>
        /// <param name="originX">Abscissa of stamp in page coordinates.</param>
        /// <param name="originY">Ordinate of stamp in page coordinates.</param>
        public void SetOrigin(float originX, float originY)
        {
            _xIndent = originX;
            _yIndent = originY;
        }

        /// <summary>
        /// Sets width and height of the Stamp image in points.
        /// </summary>
        /// <param name="width">Needed image width</param>
        /// <param name="height">Needed image height</param>
        public void SetImageSize(float width, float height)
        {
            _width = width;
            _height = height;
        }

        /// <summary>
        /// Adds an image to the stamp.
        /// </summary>
        /// <param name="image">Stream with a picture, which will be added to the stamp</param>
        public void BindImage(System.IO.Stream image)
        {
            // The stream is stored, not read here. It is passed to ImageStamp when CreateStamp
            // runs, so it must stay readable until then.
            clear();
            _imageFile = null;
            _image = image;
        }

        /// <summary>
        /// Used internaly - creates one of the types of stamps (image, logo, pdf stamp)
        /// </summary>
        /// <returns>Returns a new watermark</returns>
        internal DraneZo.Stamp CreateStamp()
        {
            // A bound pdf is loaded and its page resolved on every call, so the range check in
            // BindPdfPage fires at this point. A stream source takes precedence over a file path.
            if (_pdfStream != null)
            {
                BindPdfPage(new Document(_pdfStream), _pdfPageNumber);
            }
            else if (_pdfFile != null)
            {
                BindPdfPage(new Document(_pdfFile), _pdfPageNumber);
            }
            DraneZo.Stamp stamp = null;
            // Sources are checked in a fixed order: formatted text first, then an image, then a
            // pdf page. The first one present decides the stamp type.
            if (_formattedText != null)
            {
                stamp = new TextStamp(_formattedText);

                // The bound TextState is applied first. The colors, font and size set below from
                // the FormattedText therefore always override its values for those four settings.
                if (_textState != null)
                {
                    ((TextStamp)stamp).TextState.ApplyChangesFrom(_textState);
                }

                ((TextStamp)stamp).TextState.ForegroundColor = Color.FromRgb(_formattedText.GetForegroundColor());
                ((TextStamp)stamp).TextState.BackgroundColor = Color.FromRgb(_formattedText.GetBackgroundColor());
                ((TextStamp)stamp).TextState.Font = _formattedText.GetFont();
                ((TextStamp)stamp).TextState.FontSize = _formattedText.GetFontSize();
            }
            else if (_image != null || _imageFile != null)
            {
                if (_image != null)
                    stamp = new ImageStamp(_image);
                else if (_imageFile != null)
                    stamp = new ImageStamp(_imageFile);
                // Only positive sizes are applied. The -1 defaults leave the image at its own
                // size.
                if (_width > 0)
                    ((ImageStamp)stamp).Width = _width;
                if (_height > 0)
                    ((ImageStamp)stamp).Height = _height;
                ((ImageStamp)stamp).Quality = Quality;
            }
            else if (_pdfPage != null)
            {
                stamp = new PdfPageStamp(_pdfPage);
            }
            else
                throw new ArgumentException("Stamp type is undefined!");

            // Placement, opacity, layer and rotation apply to all three stamp types, so they are
            // set after the type-specific branch.
            stamp.XIndent = _xIndent;
            stamp.YIndent = _yIndent;
            stamp.Opacity = _opacity;
            stamp.Background = IsBackground;
            stamp.RotateAngle = _rotation;
            // Zero means no ID was set through StampId, and then none is passed on.
            if (_stampCustomId > 0)
                stamp.setStampId(StampId);

            return stamp;
        }

        /// <summary>
        /// Resets the content sources so a Bind call replaces what was bound before instead of
        /// adding to it. Placement, size, opacity, quality and rotation are kept.
        /// </summary>
        private void clear()
        {
            _image = null;
            _imageFile = null;
            _formattedText = null;
            _pdfPage = null;
            _pdfStream = null;
            _pdfFile = null;
            _pdfPageNumber = 0;
        }

        private void BindPdfPage(Document doc, int pageNumber)
        {
            // Page numbers are 1-based: for a 3-page document only 1, 2 and 3 pass. The 0 left by
            // clear() is always rejected.
            if (pageNumber < 1 || pageNumber > doc.Pages.Count)
            {
                doc.Dispose();
                throw new Exception("pageNumber is out of range of the number of pages!");
            }
            _pdfPage = doc.Pages.GetPage(pageNumber);
        }
    }
}
