using System;
using System.IO;

namespace DraneZo.Facades
{
    /// <summary>
    /// Stamp settings
    /// </summary>
    public sealed class Stamp
    {
        /// <summary>
        /// Pages has no setter check, so null or an empty array is stored as given.
        /// </summary>
        private int[] pages;

        private int pageNumber;

        private int sourcePageNumber;

        private FormattedText formattedText;

        private Stream imageStream;

        private string imageFile;

        private string pdfFile;

        private Stream pdfStream;

        private Page sourcePage;

        private double originX;

        private double originY;

        private bool isBackground;

        private float rotation;

        /// <summary>
        /// Zero means no identifier. The StampId setter rejects zero, so only the field's default
        /// can hold it, and CreateStamp then skips setStampId.
        /// </summary>
        private int stampId;

        private BlendingColorSpace blendingSpace;

        private DraneZo.Text.TextState textState;

        /// <summary>
        /// A negative value means the size is unset. CreateStamp applies a size only when it is
        /// above zero, so the image keeps its own width and height.
        /// </summary>
        private double imageWidth = -1d;

        private double imageHeight = -1d;

        private double opacity = 1d;

        private int quality = 100;

        /// <summary>
        /// Gets or sets the transparency identifier to be assigned to the added stamp. Value must be positive.
        /// </summary>
        public int StampId
        {
            get
            {
                return this.stampId;
            }

            set
            {
                // Zero is rejected along with negatives, so zero stays reserved as the
                // no-identifier marker that CreateStamp checks for.
                if (value <= 0)
                {
                    throw new Exception("Stamp identifier value must be positive.");
                }

                this.stampId = value;
            }
        }

        /// <summary>
        /// Gets or sets the required level of image quality (in the range 0 to 100). Only for images.
        /// </summary>
        public int Quality
        {
            get
            {
                return this.quality;
            }

            set
            {
                // Both bounds are inclusive, so 0 and 100 are accepted. Unlike Opacity, values out
                // of range throw instead of being clamped.
                if (value >= 0 && value <= 100)
                {
                    this.quality = value;
                    return;
                }

                throw new ArgumentException("Quality valid range is [0;100].");
            }
        }

        /// <summary>
        /// Gets or sets opacity level for the stamp
        /// </summary>
        public float Opacity
        {
            get
            {
                return (float)this.opacity;
            }

            set
            {
                // Out-of-range values are clamped, e.g. -0.5 becomes 0 and 1.7 becomes 1. NaN
                // fails both comparisons and is stored as given.
                if (value < 0f)
                {
                    this.opacity = 0;
                    return;
                }

                if (value > 1)
                {
                    this.opacity = 1;
                    return;
                }

                this.opacity = value;
            }
        }

        /// <summary>
        /// Gets or sets number of the page on which stamp will be placed. This property
        /// has priority to Pages array.
        /// </summary>
        public int PageNumber
        {
            get
            {
                return this.pageNumber;
            }

            set
            {
                this.pageNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets array of pages where stamp will be placed.
        /// Has less priority to TargetPageNumber.
        /// </summary>
        public int[] Pages
        {
            get
            {
                return this.pages;
            }

            set
            {
                this.pages = value;
            }
        }

        /// <summary>
        /// Gets or sets rotation angle of stamp
        /// </summary>
        public float Rotation
        {
            get
            {
                return this.rotation;
            }

            set
            {
                this.rotation = value;
            }
        }

        /// <summary>
        /// Gets or sets whether stamp will be placed on the background of page
        /// </summary>
        public bool IsBackground
        {
            get
            {
                return this.isBackground;
            }

            set
            {
                this.isBackground = value;
            }
        }

        /// <summary>
        /// Gets or sets image bursh blending color space
        /// </summary>
        public BlendingColorSpace BlendingSpace
        {
            get
            {
                return this.blendingSpace;
            }

            set
            {
                this.blendingSpace = value;
            }
        }

        /// <summary>
        /// Reset clears any previous text, image or PDF source, so only one content source is bound
        /// at a time. The document is opened only in CreateStamp, and the page number is checked
        /// there.
        /// </summary>
        public void BindPdf(string pdfFile, int pageNumber)
        {
            this.Reset();
            this.pdfFile = pdfFile;
            this.sourcePageNumber = pageNumber;
        }

        public void BindPdf(Stream pdfStream, int pageNumber)
        {
            this.Reset();
            this.pdfStream = pdfStream;
            this.sourcePageNumber = pageNumber;
        }

        public void BindImage(string imageFile)
        {
            this.Reset();
            this.imageStream = null;
            this.imageFile = imageFile;
        }

        public void BindLogo(FormattedText formattedText)
        {
            this.Reset();
            this.formattedText = formattedText;
        }

        /// <summary>
        /// Unlike the Bind methods, this does not call Reset, so the text state survives rebinding.
        /// CreateStamp uses it only for text stamps.
        /// </summary>
        public void BindTextState(DraneZo.Text.TextState textState)
        {
            this.textState = textState;
        }

        /// <summary>
        /// Sets stamp origin on the page
        /// </summary>
        /// <param name="originX">X coordinate of stamp origin</param>
        /// <param name="originY">Y coordinate of stamp origin</param>
        public void SetOrigin(float originX, float originY)
        {
            this.originX = originX;
            this.originY = originY;
        }

        /// <summary>
        /// Sets image size
        /// </summary>
        /// <param name="width">New width of image</param>
        /// <param name="height">New height of image</param>
        public void SetImageSize(float width, float height)
        {
            // A dimension of zero or less leaves that dimension at the image's own size.
            this.imageWidth = width;
            this.imageHeight = height;
        }

        /// <summary>
        /// Binds image object to the stamp
        /// </summary>
        /// <param name="image">Πmage as stream</param>
        public void BindImage(Stream image)
        {
            this.Reset();
            this.imageFile = null;
            this.imageStream = image;
        }

        internal DraneZo.Stamp CreateStamp()
        {
            // The source document is opened again on every CreateStamp call. The stream takes
            // precedence over the file, although Reset normally leaves only one of them set.
            if (this.pdfStream != null)
            {
                this.LoadSourcePage(new Document(this.pdfStream), this.sourcePageNumber);
            }
            else if (this.pdfFile != null)
            {
                this.LoadSourcePage(new Document(this.pdfFile), this.sourcePageNumber);
            }

            DraneZo.Stamp stamp = null;
            // Content precedence is text, then image, then source page. If nothing is bound, an
            // ArgumentException is thrown.
            if (this.formattedText != null)
            {
                stamp = new TextStamp(this.formattedText);
                // The text state is applied first. The colour, font and size from formattedText
                // are then written over it, so those four settings in textState have no effect.
                if (this.textState != null)
                {
                    ((TextStamp)stamp).TextState.ApplyChangesFrom(this.textState);
                }

                ((TextStamp)stamp).TextState.ForegroundColor = Color.FromRgb(this.formattedText.GetTextColor());
                ((TextStamp)stamp).TextState.BackgroundColor = Color.FromRgb(this.formattedText.GetBackgroundColor());
                ((TextStamp)stamp).TextState.Font = this.formattedText.GetFont();
                ((TextStamp)stamp).TextState.FontSize = this.formattedText.GetFontSize();
            }
            else if (this.imageStream != null || this.imageFile != null)
            {
                if (this.imageStream != null)
                {
                    stamp = new ImageStamp(this.imageStream);
                }
                else if (this.imageFile != null)
                {
                    stamp = new ImageStamp(this.imageFile);
                }

                if (this.imageWidth > 0)
                {
                    ((ImageStamp)stamp).Width = this.imageWidth;
                }

                if (this.imageHeight > 0)
                {
                    ((ImageStamp)stamp).Height = this.imageHeight;
                }

                ((ImageStamp)stamp).Quality = this.Quality;
            }
            else if (this.sourcePage != null)
            {
                stamp = new PdfPageStamp(this.sourcePage);
            }
            else
            {
                throw new ArgumentException("Stamp content not specified.");
            }

            // Placement, opacity, background and rotation apply to whichever stamp type was built.
            stamp.XIndent = this.originX;
            stamp.YIndent = this.originY;
            stamp.Opacity = this.opacity;
            stamp.Background = this.IsBackground;
            stamp.RotateAngle = this.rotation;
            if (this.stampId > 0)
            {
                stamp.setStampId(this.StampId);
            }

            return stamp;
        }

        /// <summary>
        /// Only content sources are cleared. Origin, size, opacity, rotation, quality, text state
        /// and identifier are kept across rebinding.
        /// </summary>
        private void Reset()
        {
            this.imageStream = null;
            this.imageFile = null;
            this.formattedText = null;
            this.sourcePage = null;
            this.pdfStream = null;
            this.pdfFile = null;
            this.sourcePageNumber = 0;
        }

        private void LoadSourcePage(Document doc, int pageNumber)
        {
            // Page numbers are one-based, from 1 to Count. A source page number of 0 fails this
            // check.
            if (pageNumber < 1 || pageNumber > doc.Pages.Count)
            {
                doc.Dispose();
                throw new Exception("Source Pdf contain less pages than expected. Please check 'PageNumber' property.");
            }

            this.sourcePage = doc.Pages[pageNumber];
        }
    }
}
