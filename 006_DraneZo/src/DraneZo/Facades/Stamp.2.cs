using System;
using System.IO;
using DraneZo.Text;
namespace DraneZo.Facades
{
	/// <summary>
	/// Represents text or image stamp.
	/// Could be binded with document using Pdf operations object.
	/// Can't be binded without Pdf operation objects.
	/// </summary>
	public sealed class Stamp
	{
		#region Private variables

		/// <summary>
		/// Options are only gathered here; CreateStamp turns them into a stamp. Each Bind method
		/// that calls clearBindings leaves just one source bound.
		/// </summary>
		private int[] pages;
		private int pageNumber;
		private int bindingPageNumber;
		private FormattedText formattedText = null;
		private Stream imageStream = null;
		private string imageFile = null;
		private string pdfFile = null;
		private Stream pdfStream = null;
		private Page bindingPage = null;
		private double originX = 0;
		private double originY = 0;
		/// <summary>
		/// -1 means no size was set. CreateStamp applies width and height only when positive, so
		/// otherwise the image keeps its own size.
		/// </summary>
		private double imageWidth = -1.0f;
		private double imageHeight = -1.0f;
		private bool isBackground;
		private double opacity = 1.0f;
		private float rotation = 0;
		private int quality = 100;
		/// <summary>
		/// 0 means no ID. The setter rejects 0 and negatives, so once an ID is set it cannot be
		/// cleared.
		/// </summary>
		private int stampId = 0;
		private BlendingColorSpace blendingSpace;
		private TextState textState;
		#endregion

		/// <summary>
		/// Id of stamp. Can be used to find related annotations/objects on page
		/// </summary>
		/// <value>Id of stamp</value>
		/// <remarks>Id should be positive number. If Id = 0 it's absent.</remarks>
		public int StampId
		{
			get { return stampId; }
			set
			{
				if (value <= 0)
				{
					throw new Exception("Id should be positive number.");
				}
				stampId = value;
			}
		}

		/// <summary>
		/// Получает или задает качество для вставленного в документ изображения
		/// </summary>
		/// <value>качество от 0 до 100</value>
		public int Quality
		{
			get { return quality; }
			set
			{
				// Both ends are valid, so 0 and 100 pass, while -1 or 101 throws.
				if (value >= 0 && value <= 100)
				{
					quality = value;
				}
				else
				{
					throw new System.ArgumentException("Quality if from 0 to 100");
				}
			}
		}

		/// <summary>
		/// Gets or sets the opacity of the stamp
		/// </summary>
		/// <value>Sets opacity from 0 to 1</value>
		public float Opacity
		{
			get { return (float)opacity; }
			set
			{
				// Out-of-range values are clamped, not rejected: -0.5 becomes 0 and 1.5 becomes 1.
				// Quality throws instead.
				if (value < 0)
				{
					opacity = 0;
				}
				else if (value > 1)
				{
					opacity = 1;
				}
				else
				{
					opacity = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets page number where stamp should be added
		/// </summary>
		/// <value>Page number</value>
		public int PageNumber
		{
			get { return pageNumber; }
			set { pageNumber = value; }
		}

		/// <summary>
		/// Gets or sets page numbers where stamp should be added
		/// </summary>
		/// <value>Page numbers in zero-based array</value>
		/// <remarks>Page numbers start from 0 number, for example, 5 means that a page with the number 6 will be selected </remarks>
		public int[] Pages
		{
			get { return pages; }
			set { pages = value; }
		}


        /// <summary>
		/// Gets or sets stamp rotation angle.
		/// </summary>
		/// <value>Rotation angle</value>
		public float Rotation
		{
			get { return rotation; }
			set { rotation = value; }
		}

        /// <summary>
		/// Gets or sets a boolean value which says should stamp be added
		/// as watermark or background
		/// </summary>
		/// <value>Value "true" means that stamp will be added as watermark or background</value>
		public bool IsBackground
		{
			get { return isBackground; }
			set { isBackground = value; }
		}

        /// <summary>
		/// Gets or sets blending colorspace for Watermarking using transparency the option
		/// </summary>
		public BlendingColorSpace BlendingSpace
		{
			get { return blendingSpace; }
			set { blendingSpace = value; }
		}
        #region BindMethods

        /// <summary>
        ///  Binds Pdf which should be added on another Pdf
        /// </summary>
        /// <param name="pdfFile">Path to Pdf document</param>
        /// <param name="pageNumber">Number of the page, that should be added</param>
        public void BindPdf(String pdfFile, int pageNumber)
        {
            // Clearing first leaves the PDF page as the only source. CreateStamp checks text and
            // images before the page, so an earlier logo or image would otherwise take precedence.
            clearBindings();
            this.pdfFile = pdfFile;
            // This page number is 1-based. It is checked only when CreateStamp loads the document,
            // not here.
            bindingPageNumber = pageNumber;
        }

        /// <summary>
        ///  Binds Pdf which should be added on another Pdf
        /// </summary>
        /// <param name="pdfStream">Stream that represents Pdf</param>
        /// <param name="pageNumber">Number of the page, that should be added</param>
        public void BindPdf(Stream pdfStream, int pageNumber)
        {
            clearBindings();
            this.pdfStream = pdfStream;
            bindingPageNumber = pageNumber;
        }

        /// <summary>
        ///  Binds image that should be added on document in form of Stamp
        /// </summary>
        /// <param name="imageFile">Path to image</param>        
        public void BindImage(String imageFile)
        {
            clearBindings();
            imageStream = null;
            this.imageFile = imageFile;
        }

        public void BindLogo(FormattedText formattedText)
        {
            clearBindings();
            this.formattedText = formattedText;
        }

        /// <summary>
        /// Other bindings are not cleared. This state is merged into the text stamp on top of the
        /// bound logo.
        /// </summary>
        public void BindTextState(TextState textState)
        {
            this.textState = textState;
        }

        public void SetOrigin(float originX, float originY)
        {
            this.originX = originX;
            this.originY = originY;
        }

        public void SetImageSize(float width, float height)
        {
            imageWidth = width;
            imageHeight = height;
        }
        #endregion

        /// <summary>
        ///  Binds image stream that should be added on document in form of Stamp
        /// </summary>
        public void BindImage(Stream image)
        {
            // Replaces a path given to BindImage(string), so a path and a stream are never both
            // kept.
            clearBindings();
            imageFile = null;
            imageStream = image;
        }

        internal DraneZo.Stamp CreateStamp()
        {
            // The document is loaded on every call. A page number outside the document therefore
            // throws only here, not at bind time.
            if (pdfStream != null)
            {
                setBindingPage(new Document(pdfStream), bindingPageNumber);
            }
            else if (pdfFile != null)
            {
                setBindingPage(new Document(pdfFile), bindingPageNumber);
            }
            DraneZo.Stamp s = null;
            if (formattedText != null)
            {
                s = new TextStamp(formattedText);
                // The state is applied first, so the colours, font and size from the formatted
                // text then override whatever it set for those four properties.
                if (textState != null)
				{
                    ((TextStamp)s).TextState.ApplyChangesFrom(textState);
				}
                ((s as TextStamp).TextState as TextState).ForegroundColor = Color.FromRgb(formattedText.GetForegroundColor());
                ((s as TextStamp).TextState as TextState).BackgroundColor = Color.FromRgb(formattedText.GetBackgroundColor());
                ((s as TextStamp).TextState as TextState).Font = formattedText.getFont();
                ((s as TextStamp).TextState as TextState).FontSize = formattedText.GetFontSize();
            }
            else if (imageStream != null || imageFile != null)
            {
                if (imageStream != null)
                {
                    s = new ImageStamp(imageStream);
                } 
                else if (imageFile != null)
                {
                    s = new ImageStamp(imageFile);
                }
                if (imageWidth > 0)
                {
                    (s as ImageStamp).Width = imageWidth;
                }
                if (imageHeight > 0)
                {
                    (s as ImageStamp).Height = imageHeight;
                }
                (s as ImageStamp).Quality = Quality;
            }
            else if (bindingPage != null)
            {
                s = new PdfPageStamp(bindingPage);
            }
            else
            {
                throw new System.ArgumentException("Attempt to create DraneZo.Stamp without binding. Use BindImage(), BindPdf() or BindLogo().");
            }
            // These shared settings come after the type-specific branch, so they hold for text,
            // image and page stamps alike.
            s.XIndent = originX;
            s.YIndent = originY;
            s.Opacity = opacity;
            s.Background = IsBackground;
            s.RotateAngle = rotation;

            // Zero leaves the stamp without an ID.
            if (stampId > 0)
            {
                s.setStampId(StampId);
            }
            return s;
        }

        #region privateMethods
        private void clearBindings()
        {
            imageStream = null;
            imageFile = null;
            formattedText = null;
            bindingPage = null;
            pdfStream = null;
            pdfFile = null;
            bindingPageNumber = 0;
        }
        
        private void setBindingPage(Document doc, int value)
        {
            // Page numbers are 1-based here: for a three-page document only 1 to 3 pass, unlike
            // the zero-based Pages array.
            if (value < 1 || value > doc.Pages.Count)
            {
                doc.Dispose();
                throw new System.Exception("Incorrect page for binding");
            }
            bindingPage = doc.Pages.GetPage(value);
        }

        #endregion
    }
}
