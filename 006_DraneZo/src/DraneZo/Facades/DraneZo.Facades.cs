/*
 * Gathers stamp settings and turns them into one stamp object. Stamp stores a source (formatted
 * text, an image stream or file, or a page of a PDF file or stream) plus placement and look
 * settings, and BuildStamp picks a TextStamp, ImageStamp or PdfPageStamp and copies the shared
 * settings onto it. StampInfo is a read-only record of a stamp found on a page, and its Text
 * property extracts text from the stamp's form. TextProperties pairs a color and a size with flags
 * that show which of them were set. VerticalAlignmentType is a small set of named constants.
 */
using System;
using System.Drawing;
using System.IO;
using DraneZo.Text;

namespace DraneZo.Facades
{
    /// <summary>
    /// Collects stamp settings and turns them into one stamp in BuildStamp. Every Bind method
    /// except BindTextState first clears all earlier sources, so the last such call decides the
    /// stamp kind.
    /// </summary>
    public sealed class Stamp
    {
        /// <summary>
        /// Requested image width and height. A value of -1 means unset, and BuildStamp applies them
        /// only when above 0, so zero or negative values keep the image's own size.
        /// </summary>
        private double offsetX = -1.0;
        private double offsetY = -1.0;
        /// <summary>
        /// Stored as a double and kept within 0 to 1 by the Opacity setter. The default of 1.0 is
        /// passed to the stamp unchanged unless it is set.
        /// </summary>
        private double _opacity = 1.0;
        private int[] _pages;
        private int _pageNumber;
        /// <summary>
        /// Page number inside a bound PDF, checked as 1-based by loadPage. Reset sets it back to 0.
        /// </summary>
        private int _pdfPageNumber;
        private FormattedText logo;
        private Stream image;
        private string imageFile;
        private string pdfFile;
        private Stream pdfStream;
        /// <summary>
        /// Filled only by loadPage while BuildStamp runs, and cleared by Reset.
        /// </summary>
        private Page page;
        private double originX;
        private double originY;
        private bool background;
        private float _rotationAngle;
        /// <summary>
        /// Zero means no id. BuildStamp passes the id on only when it is above 0.
        /// </summary>
        private int _stampId;
        /// <summary>
        /// Quality is copied only to image stamps.
        /// </summary>
        private int quality = 100;
        private BlendingColorSpace blendingSpace;
        private TextState textState;

        public Stamp()
        {
        }

        public int StampId
        {
            get { return _stampId; }
            set
            {
                // Zero and negative values throw, so any id set through this property is positive.
                if (value <= 0)
                {
                    throw new Exception(StringTable5.Lookup(-844302514));
                }

                _stampId = value;
            }
        }

        public int Quality
        {
            get { return quality; }
            set
            {
                // The allowed range is 0 to 100 inclusive, so 0 and 100 are both accepted.
                if ((value < 0) || (value > 100))
                {
                    throw new ArgumentException(StringTable5.Lookup(-844302493));
                }

                quality = value;
            }
        }

        public float Opacity
        {
            get { return (float)_opacity; }

            // Out-of-range values are clamped instead of rejected. For example, 1.5 is stored as
            // 1.0 and -0.2 as 0.0.
            set
            {
                if (value < 0f)
                {
                    _opacity = 0.0;
                }
                else if (value > 1f)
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
        /// PageNumber and Pages are only stored here. BuildStamp reads neither of them.
        /// </summary>
        public int PageNumber
        {
            get { return _pageNumber; }
            set { _pageNumber = value; }
        }
        /// <summary>
        /// Pages for put Stamp on
        /// </summary>
        public int[] Pages
        {
            get { return _pages; }
            set { _pages = value; }
        }
        public float Rotation
        {
            get { return _rotationAngle; }
            set { _rotationAngle = value; }
        }

        public bool IsBackground
        {
            get { return background; }
            set { background = value; }
        }

        public BlendingColorSpace BlendingSpace
        {
            get { return blendingSpace; }
            set { blendingSpace = value; }
        }
        /// <summary>
        /// Only the path and page number are kept here. The document is opened in BuildStamp, so a
        /// bad file or page number fails there, not here.
        /// </summary>
        public void BindPdf(string pdfFile, int pageNumber)
        {
            this.Reset();
            this.pdfFile = pdfFile;
            this._pdfPageNumber = pageNumber;
        }

        public void BindPdf(Stream pdfStream, int pageNumber)
        {
            this.Reset();
            this.pdfStream = pdfStream;
            this._pdfPageNumber = pageNumber;
        }

        public void BindImage(string imageFile)
        {
            this.Reset();
            image = null;
            this.imageFile = imageFile;
        }

        public void BindLogo(FormattedText formattedText)
        {
            this.Reset();
            logo = formattedText;
        }


        /// <summary>
        /// Does not call Reset, so it can come before or after BindLogo. The text state is used
        /// only when a logo is bound.
        /// </summary>
        public void BindTextState(TextState textState)
        {
            this.textState = textState;
        }

        /// <summary>
        /// These values become the stamp's XIndent and YIndent in BuildStamp.
        /// </summary>
        public void SetOrigin(float originX, float originY)
        {
            this.originX = originX;
            this.originY = originY;
        }

        /// <summary>
        /// Only image stamps use this width and height.
        /// </summary>
        public void SetImageSize(float width, float height)
        {
            offsetX = width;
            offsetY = height;
        }

        public void BindImage(Stream image)
        {
            this.Reset();
            imageFile = null;
            this.image = image;
        }

        /// <summary>
        /// A PDF source is turned into a page first, so the page branch below can see it. After
        /// that the checks run in order: logo, then image, then page. The Bind methods clear
        /// earlier sources, so normally only one is set. Each call opens a new Document from the
        /// bound PDF.
        /// </summary>
        internal DraneZo.Stamp BuildStamp()
        {
            if (pdfStream != null)
                loadPage(new Document(pdfStream), this._pdfPageNumber);
            else if (pdfFile != null)
                loadPage(new Document(pdfFile), this._pdfPageNumber);
            DraneZo.Stamp stamp = null;
            if (logo != null)
            {
                // The bound text state is applied first, and then the logo's colors, font and size
                // overwrite those four values. A color or font in the text state therefore never
                // survives.
                stamp = new TextStamp(logo);
                if (this.textState != null)
                {
                    (stamp as TextStamp).TextState.ApplyChangesFrom(this.textState);
                }
                (stamp as TextStamp).TextState.ForegroundColor = Color.FromRgb(logo.ForegroundColor);
                (stamp as TextStamp).TextState.BackgroundColor = Color.FromRgb(logo.BackgroundColor);
                (stamp as TextStamp).TextState.Font = logo.Font;
                (stamp as TextStamp).TextState.FontSize = logo.FontSize;
            }
            else if (image != null || imageFile != null)
            {
                // The stream is tried before the file path, although BindImage clears the other
                // one anyway.
                if (image != null)
                    stamp = new ImageStamp(image);
                else if (imageFile != null)
                    stamp = new ImageStamp(imageFile);
                if (offsetX > 0)
                    (stamp as ImageStamp).Width = offsetX;
                if (offsetY > 0)
                    (stamp as ImageStamp).Height = offsetY;
                (stamp as ImageStamp).Quality = Quality;
            }
            else if (page != null)
            {
                stamp = new PdfPageStamp(page);
            }
            else
                throw new ArgumentException(StringTable5.Lookup(-844302564));
            // These shared settings are applied to whichever stamp kind was built. If no source
            // was bound, the throw above ends the call before this point.
            stamp.XIndent = originX;
            stamp.YIndent = originY;
            stamp.Opacity = _opacity;
            stamp.Background = IsBackground;
            stamp.RotateAngle = _rotationAngle;
            if (_stampId > 0)
            {
                stamp.setStampId(StampId);
            }
            return stamp;
        }

        /// <summary>
        /// Clears only the source fields. Origin, size, opacity, rotation, background, quality, id
        /// and text state are kept across Bind calls.
        /// </summary>
        void Reset()
        {
            image = null;
            logo = null;
            page = null;
            pdfStream = null;
            pdfFile = null;
            imageFile = null;
            _pdfPageNumber = 0;
        }


        private void loadPage(Document document, int pageNumber)
        {
            // Page numbers are 1-based. For a 3-page document, 0 or 4 throws, and the document is
            // disposed first so it is not left open.
            if (pageNumber < 1 || pageNumber > document.Pages.Count)
            {
                document.Dispose();
                throw new Exception(StringTable5.Lookup(-844302387));
            }
            // The document is not disposed on success, because the stored page still belongs to
            // it.
            page = document.Pages[pageNumber];
        }

        /// <summary>
        /// Returns true when the value is within 1e-8 of 0, 90, 180 or 270.
        /// </summary>
        private bool isValidValueForNormalizeRotation(float value)
        {
            return (PdfUtilities.AreDoublesClose(value, 0d, 1e-8) || PdfUtilities.AreDoublesClose(value, 180d, 1e-8)
                || PdfUtilities.AreDoublesClose(value, 90d, 1e-8) || PdfUtilities.AreDoublesClose(value, 270d, 1e-8));
        }

        /// <summary>
        /// Maps the rotation angle to the Rotation enum with a tolerance of 1e-8. Any other angle,
        /// such as 45, throws.
        /// </summary>
        private Rotation normalizeRotation()
        {
            if (PdfUtilities.AreDoublesClose(_rotationAngle, 0d, 1e-8))
            {
                return DraneZo.Rotation.None;
            }
            if (PdfUtilities.AreDoublesClose(_rotationAngle, 90d, 1e-8))
            {
                return DraneZo.Rotation.on90;
            }
            if (PdfUtilities.AreDoublesClose(_rotationAngle, 180d, 1e-8))
            {
                return DraneZo.Rotation.on180;
            }
            if (PdfUtilities.AreDoublesClose(_rotationAngle, 270d, 1e-8))
            {
                return DraneZo.Rotation.on270;
            }
            throw new Exception(StringTable5.Lookup(-844302365));
        }
    }

    /// <summary>
    /// Stamp information
    /// </summary>
    public sealed class StampInfo
    {
        private int stampId;
        private int indexOnPage;
        private StampType stampType;
        private Rectangle rectangle;
        /// <summary>
        /// Only one of image and form is set, depending on which constructor is used. The other
        /// stays null.
        /// </summary>
        private System.Drawing.Image image;
        private XForm form;
        private bool visible;

        /// <summary>
        /// This constructor leaves form null, so Text returns an empty string for these stamps.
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
        /// Identifier of stamp
        /// </summary>
        public int StampId
        {
            get { return stampId; }
        }

        /// <summary>
        /// Index of stamp on its page
        /// </summary>
        public int IndexOnPage
        {
            get { return indexOnPage; }
        }

        /// <summary>
        /// Type of stamp
        /// </summary>
        public StampType StampType
        {
            get { return stampType; }
        }

        /// <summary>
        /// Rectangle of stamp
        /// </summary>
        public Rectangle Rectangle
        {
            get { return rectangle; }
        }

        /// <summary>
        /// Image or null if StampType != Image
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return image; }
        }

        /// <summary>
        /// Form or null if StampType != Form
        /// </summary>
        public XForm Form
        {
            get { return form; }
        }

        /// <summary>
        /// Text representation of stamp
        /// </summary>
        public string Text
        {
            get
            {
                // A new TextAbsorber visits the form on each read, so the text is extracted again
                // every time. Stamps without a form give an empty string.
                if (this.Form != null)
                {
                    TextAbsorber absorber = new TextAbsorber();
                    absorber.Visit(Form);
                    return absorber.Text;
                }

                return string.Empty;
            }
        }

        public bool Visible { get { return this.visible; } }
    }

    /// <summary>
    /// Text properties
    /// </summary>
    public sealed class TextProperties
    {
        private System.Drawing.Color color;
        private double textSize;
        /// <summary>
        /// These flags tell an explicitly set value apart from the default. For example, the
        /// default Color and an assigned Color can look the same without the flag.
        /// </summary>
        private bool colorSpecified;
        private bool textSizeSpecified;

        /// <summary>
        /// The constructor marks the size as specified. The color stays unspecified until its
        /// setter runs.
        /// </summary>
        public TextProperties(double textSize)
        {
            this.textSize = textSize;
            this.textSizeSpecified = true;
        }

        /// <summary>
        /// Color of text
        /// </summary>
        public System.Drawing.Color Color
        {
            get { return color; }
            set
            {
                color = value;
                colorSpecified = true;
            }
        }

        /// <summary>
        /// Whether color of text was specified
        /// </summary>
        public bool IsColorSpecified
        {
            get { return colorSpecified; }
        }

        /// <summary>
        /// Size of text
        /// </summary>
        public double TextSize
        {
            get { return textSize; }
            set
            {
                this.textSize = value;
                this.textSizeSpecified = true;
            }
        }

        /// <summary>
        /// Whether size of text was specified
        /// </summary>
        public bool IsTextSizeSpecified
        {
            get { return textSizeSpecified; }
        }
    }

    /// <summary>
    /// define possible types of vertical alignment of cell content
    /// </summary>
    [Obsolete("Use DraneZo.VerticalAlignment type")]
    public sealed class VerticalAlignmentType
    {
        private string name;

        public VerticalAlignmentType(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// cell content is aligned at top 
        /// </summary>
        public static VerticalAlignmentType Top = new VerticalAlignmentType(StringTable5.Lookup(-844186389));
        /// <summary>
        /// cell content is aligned at center
        /// </summary>
        public static VerticalAlignmentType Center = new VerticalAlignmentType(StringTable5.Lookup(-844220525));
        /// <summary>
        /// cell content is aligned at bottom
        /// </summary>
        public static VerticalAlignmentType Bottom = new VerticalAlignmentType(StringTable5.Lookup(-844175305));

        /// <summary>
        /// Returns the name passed to the constructor. Top, Center and Bottom are shared static
        /// instances, each made once.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
