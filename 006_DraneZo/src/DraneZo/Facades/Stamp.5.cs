using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DraneZo.Annotations;
using DraneZo.Text;
using DraneZo.Facades;
using System.Web;

namespace DraneZo.Facades
{
    /// <summary>
    /// Class that represens stamp
    /// </summary>
    public sealed class Stamp
    {
        #region Fields

        private int[] m_pages;
        private int m_pageNumber;
        private int m_boundPageNumber;
        /// <summary>
        /// Width and height start at -1 so that BuildStamp keeps the image's own size unless
        /// SetImageSize gave a positive value. Zero or negative sizes are ignored the same way.
        /// </summary>
        private double m_width = -1;
        private double m_height = -1;
        private double m_xInden;
        private double m_yInden;
        private FormattedText m_text;
        private System.IO.Stream m_image;
        private string m_sfileImage;
        private string m_pdfFile;
        private System.IO.Stream m_pdfStream;
        private Page m_page;
        /// <summary>
        /// Defaults to fully opaque. The Opacity setter clamps into 0..1, so 1.5 becomes 1 and -0.2
        /// becomes 0.
        /// </summary>
        private double m_opacity = 1;
        private int m_quality = 100;
        private bool m_isBackground;
        private float m_rotation;
        private int m_stampid;
        private BlendingColorSpace m_blendingSpace;
        private TextState m_textState;

        #endregion

        #region Construct

        /// <summary>
        /// Default constructor for stamp
        /// </summary>
        public Stamp()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Unique index of stamp added to pdf file.
        /// </summary>
        public int StampId
        {
            get { return this.m_stampid; }
            set
            {
                // Zero means no id was assigned, because BuildStamp passes the id on only when it
                // is above zero. Zero and negative values are therefore rejected.
                if (value <= 0)
                {
                    throw new Exception(ResourceStrings.GetString("ID_Exc_Number"));
                }

                m_stampid = value;
            }
        }

        /// <summary>
        /// Compression quality for images.
        /// 100 - no compression and high image quality.
        /// 0 - maximum compression and low image quality.
        /// </summary>
        public int Quality
        {
            get { return this.m_quality; }
            set
            {
                // The range is 0..100 inclusive. Values outside it throw instead of being clamped,
                // unlike Opacity.
                if (value < 0 || value > 100)
                {
                    throw new ArgumentException(ResourceStrings.GetString("ID_Exc_Quality"));
                }

                m_quality = value;
            }
        }

        /// <summary>
        /// Transparency of stamp.
        /// </summary>
        public float Opacity
        {
            get { return (float)m_opacity; }
            set
            {
                if (value < 0)
                    m_opacity = 0.0;
                else if (value > 1)
                    m_opacity = 1.0;
                else
                    m_opacity = value;
            }
        }
        /// <summary>
        /// Number of page in stamp.
        /// </summary>
        public int PageNumber
        {
            get { return this.m_pageNumber; }
            set { this.m_pageNumber = value; }
        }

        /// <summary>
        /// Array of page indexes where Stamp should be added. 
        /// If this page is set to null, the Stamp will be added to all pages of the document.
        /// </summary>
        public int[] Pages
        {
            get { return this.m_pages; }
            set { this.m_pages = value; }
        }

        /// <summary>
        /// Angle to rotate a stamp.
        /// </summary>
        public float Rotation
        {
            get { return this.m_rotation; }
            set { this.m_rotation = value; }
        }

        /// <summary>
        /// Flag that determines whether stamp should be on top of page or under the page content.
        /// </summary>
        public bool IsBackground
        {
            get { return this.m_isBackground; }
            set { this.m_isBackground = value; }
        }

        /// <summary>
        /// Gets or sets the blending color space.
        /// </summary>
        /// <value>The blending space.</value>
        public BlendingColorSpace BlendingSpace
        {
            get { return this.m_blendingSpace; }
            set { this.m_blendingSpace = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method to bind pdf file to stamp. When binding is done it means that page from file will 
        /// be rendered to template on stamp.
        /// </summary>
        /// <param name="pdfFile">Name of file with pdf to bind.</param>
        /// <param name="pageNumber">Number of page to bind.</param>
        public void BindPdf(string pdfFile, int pageNumber)
        {
            // Clears every earlier content source so this PDF page replaces it rather than mixing
            // with it.
            initValues();
            m_pdfFile = pdfFile;
            // The page number is not checked here. It is checked only when BuildStamp opens the
            // document.
            m_boundPageNumber = pageNumber;
        }

        /// <summary>
        /// Method to bind pdf file from stream to stamp. When binding is done it means that page from file will 
        /// be rendered to template on stamp.
        /// </summary>
        /// <param name="pdfStream"> Stream containing pdf file to bind.</param>
        /// <param name="pageNumber">Number of page to bind.</param>
        public void BindPdf(System.IO.Stream pdfStream, int pageNumber)
        {
            initValues();
            m_pdfStream = pdfStream;
            m_boundPageNumber = pageNumber;
        }

        /// <summary>
        /// Method to bind image to stamp. When binding is done it means that file will be rendered to stamp.
        /// </summary>
        /// <param name="imageFile">Name of file with image to bind.</param>
        /// <remarks>Supported formats - bmp, jpeg, png, gif</remarks>
        public void BindImage(string imageFile)
        {
            initValues();
            m_image = null;
            m_sfileImage = imageFile;
        }

        /// <summary>
        /// Method to bind text to stamp. When text is bound to stamp it will be rendered on stamp.
        /// </summary>
        /// <param name="formattedText">Instance of FormattedText.
        /// Using FormattedText class user is able to set text formatting;
        /// Such as text alignment, font, font size, color and some other formatting options.</param>
        public void BindLogo(FormattedText formattedText)
        {
            initValues();
            m_text = formattedText;
        }

        /// <summary>
        /// Set TextState for text in stamp.
        /// </summary>
        public void BindTextState(TextState textState)
        {
            // initValues does not clear this, so a text state bound earlier survives rebinding. It
            // is applied only when the stamp is built from text.
            m_textState = textState;
        }

        /// <summary>
        /// Method to set position of stamp.
        /// </summary>
        /// <param name="originX">X coordinate of lower left corner of stamp.</param>
        /// <param name="originY">Y coordinate of lower left corner of stamp.</param>
        public void SetOrigin(float originX, float originY)
        {
            this.m_xInden = originX;
            this.m_yInden = originY;
        }

        /// <summary>
        /// Method to set image size for stamp.
        /// </summary>
        /// <param name="width">Width of stamp</param>
        /// <param name="height">Height of stamp</param>
        public void SetImageSize(float width, float height)
        {
            this.m_width = width;
            this.m_height = height;
        }

        /// <summary>
        /// Method to bind image to stamp. When image is bound to stamp it will be rendered on stamp.
        /// </summary>
        /// <param name="image">Stream that represents image.</param>
        public void BindImage(System.IO.Stream image)
        {
            initValues();
            m_sfileImage = null;
            this.m_image = image;
        }

        /// <summary>
        /// Source precedence is text, then image (stream before file name), then the bound PDF
        /// page. With none bound it throws ArgumentException. A bound PDF is opened again on every
        /// call.
        /// </summary>
        internal DraneZo.Stamp BuildStamp()
        {
            if (this.m_pdfStream != null)
            {
                // The stream or file is read only now, not at bind time, so it must stay available
                // until the stamp is built.
                bindPdf(new Document(this.m_pdfStream), this.m_boundPageNumber);
            }
            else if (this.m_pdfFile != null)
            {
                bindPdf(new Document(this.m_pdfFile), this.m_boundPageNumber);
            }

            DraneZo.Stamp stamp = null;
            if (this.m_text != null)
            {
                stamp = new TextStamp(m_text);
                // The TextState is applied first, and the FormattedText colors, font and size are
                // assigned afterwards. Those four values always win over the same ones in the
                // bound TextState.
                if (this.m_textState != null)
                {
                    (stamp as TextStamp).TextState.ApplyChangesFrom(this.m_textState);
                }

                (stamp as TextStamp).TextState.ForegroundColor = Pdf.Color.FromRgb(m_text.ForegroundColor);
                (stamp as TextStamp).TextState.BackgroundColor = Pdf.Color.FromRgb(m_text.BackgroundColor);
                (stamp as TextStamp).TextState.Font = m_text.Font;
                (stamp as TextStamp).TextState.FontSize = m_text.FontSize;
            }
            else if ((this.m_image != null) || (this.m_sfileImage != null))
            {
                if (this.m_image != null)
                {
                    stamp = new ImageStamp(this.m_image);
                }
                else if (this.m_sfileImage != null)
                {
                    stamp = new ImageStamp(this.m_sfileImage);
                }

                // Only positive sizes are applied. The -1 default keeps the image's own
                // dimensions.
                if (this.m_width > 0)
                {
                    (stamp as ImageStamp).Width = this.m_width;
                }
                if (this.m_height > 0)
                {
                    (stamp as ImageStamp).Height = this.m_height;
                }
                (stamp as ImageStamp).Quality = Quality;
            }
            else if (this.m_page != null)
            {
                stamp = new PdfPageStamp(m_page);
            }
            else
            {
                throw new ArgumentException(ResourceStrings.GetString("ID_Exc_StampObject"));
            }

            // Placement, opacity, layering and rotation are shared by every stamp type, so they
            // are set after the type-specific branch.
            stamp.XIndent = this.m_xInden;
            stamp.YIndent = this.m_yInden;
            stamp.Opacity = this.m_opacity;
            stamp.Background = this.IsBackground;
            stamp.RotateAngle = this.m_rotation;
            // An id of zero is treated as unset and is not passed to the stamp.
            if (this.m_stampid > 0)
            {
                stamp.setStampId(this.StampId);
            }

            return stamp;
        }

        /// <summary>
        /// Resets all content sources. The bound page number becomes 0, which bindPdf would reject
        /// if it were used unchanged.
        /// </summary>
        private void initValues()
        {
            this.m_image = null;
            this.m_sfileImage = null;
            this.m_text = null;
            this.m_page = null;
            this.m_pdfStream = null;
            this.m_pdfFile = null;
            this.m_boundPageNumber = 0;
        }

        private void bindPdf(Document doc, int pageNumber)
        {
            // Page numbers are 1-based. For a 3-page document only 1, 2 and 3 pass, and 0 or 4
            // throws.
            if (pageNumber < 1 || pageNumber > doc.Pages.Count)
            {
                doc.Dispose();
                throw new Exception(ResourceStrings.GetString("ID_Exc_PageNumber"));
            }

            this.m_page = doc.Pages[pageNumber];
        }

        #endregion
    }
}
