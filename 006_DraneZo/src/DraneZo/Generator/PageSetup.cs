namespace DraneZo.Generator
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Page layout of the document.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class PageSetup
	{
		/// <summary>
		/// Parent section.
		/// </summary>
		internal Section parentSection;

		/// <summary>
		/// The raw stored size. The getters swap the two values only for a landscape parent with
		/// width &lt; height, while the setters always write the raw fields.
		/// </summary>
		private float pageWidth;

        private float pageHeight;

		private MarginInfo margin = new MarginInfo();
        
        private MarginInfo pageBorderMargin = new MarginInfo();

        /// <summary>
        /// Gutter of the page.
        /// </summary>
        private PageGutter pageGutter = new PageGutter();

        private RectData cropBox;

        private RectData bleedBox;

        private RectData artBox;

        private RectData trimBox;

        private BorderInfo pageBorder;

		/// <summary>
		/// Initializes a new instance of the PageSetup class.
		/// </summary>
		public PageSetup()
		{
		}

		/// <summary>
		/// Initializes a new instance of the PageSetup class. With the specified parent section.
		/// </summary>
		public PageSetup(Section section)
		{
			// Without a parent section, as after the default constructor or Clone, PageWidth and
			// PageHeight return the stored values unswapped.
			this.parentSection = section;
		}

		/// <summary>
		/// Gets or sets the default margin.
		/// </summary>
		public MarginInfo Margin
		{
			get{return this.margin;}
			set{this.margin = value;}
		}
		
		/// <summary>
		/// Gets or sets the width of the page in inches.
		/// </summary>
		public float PageWidth
		{
			get
			{
				// With a landscape parent, 595 x 842 reads as 842 wide and 595 high.
				if (this.parentSection != null && this.parentSection.IsLandscape && 
                        this.pageWidth < this.pageHeight)
				{
					return this.pageHeight;
				}
				return this.pageWidth;
			}
			set{this.pageWidth = value;}
		}
		
		/// <summary>
		/// Gets or sets the height of the page in inches.
		/// </summary>
		public float PageHeight
		{
			get
			{
				if (this.parentSection != null && this.parentSection.IsLandscape && 
                        this.pageWidth < this.pageHeight)
				{
					return this.pageWidth;
				}
				return this.pageHeight;
			}
			set{this.pageHeight = value;}
		}

        /// <summary>
        /// Gets or sets the visible region of the page when displayed or printed.
        /// </summary>
        public RectData CropBox
        {
            get { return this.cropBox; }
            set { this.cropBox = value; }
        }

        /// <summary>
        /// Gets or sets the region to which the page contents need to be clipped when
        /// output in a production environment.
        /// </summary>
        public RectData BleedBox
        {
            get { return this.bleedBox; }
            set { this.bleedBox = value; }
        }

        /// <summary>
        /// Gets or sets the extent of the page's meaningful content (including potential white space).
        /// </summary>
        public RectData ArtBox
        {
            get { return this.artBox; }
            set { this.artBox = value; }
        }

        /// <summary>
        /// Gets or sets the intended dimensions of the finished page after trimming.
        /// </summary>
        public RectData TrimBox
        {
            get { return this.trimBox; }
            set { this.trimBox = value; }
        }

        /// <summary>
        /// Gets or sets the border of the page.
        /// </summary>
        public BorderInfo PageBorder
        {
            get { return this.pageBorder; }
            set { this.pageBorder = value; }
        }

        /// <summary>
        /// Gets or sets page border margins.
        /// </summary>
        public MarginInfo PageBorderMargin
        {
            get { return this.pageBorderMargin; }
            set { this.pageBorderMargin = value; }
        }

        /// <summary>
        /// Gets or sets gutter info.
        /// </summary>
        public PageGutter PageGutter
        {
            get { return pageGutter; }
            set { pageGutter = value; }
        }

		/// <summary>
		/// Clones the page setup.
		/// </summary>
		/// <returns>Return cloned page setup.</returns>
		public object Clone()
		{
			// The copy has no parent section, so it reports unswapped sizes until one is set. The
			// gutter's size and placement are copied.
			PageSetup pageSetup = new PageSetup();
            if (ArtBox != null)
                pageSetup.ArtBox = ArtBox.Clone() as RectData;
            if (BleedBox != null)
                pageSetup.BleedBox = BleedBox.Clone() as RectData;
            if (this.CropBox != null)
                pageSetup.CropBox = this.CropBox.Clone() as RectData;
            if (this.TrimBox != null)
                pageSetup.TrimBox = this.TrimBox.Clone() as RectData;
            if (this.Margin != null)
                pageSetup.Margin = this.Margin.Clone() as MarginInfo;
            if (PageBorder != null)
                pageSetup.PageBorder = PageBorder.Clone() as BorderInfo;
            if (PageBorderMargin != null)
                pageSetup.PageBorderMargin = PageBorderMargin.Clone() as MarginInfo;
			pageSetup.pageWidth = this.pageWidth;
			pageSetup.pageHeight = this.pageHeight;
            if (PageGutter != null)
            {
                pageSetup.PageGutter.Size = PageGutter.Size;
                pageSetup.PageGutter.Placement = PageGutter.Placement;
            }
			return pageSetup;
		}

        /// <summary>
        /// Return available size of the page.
        /// Calculate available width and height of the page.
        /// </summary>
        /// <param name="bIsLandscape">True -- landscape orientation is needed.</param>
        /// <returns>Return (availableWidth, availableHeight) object.</returns>
        internal SizeF AvailableSize(bool bIsLandscape)
        {
            // Starts from the getters, which may already be swapped for a landscape parent.
            SizeF availableSize = new SizeF();
            availableSize.Width = this.PageWidth;
            availableSize.Height = this.PageHeight;
            if (this.Margin != null)
            {
                // In landscape, top and bottom come off the width and left and right off the
                // height. For 595 x 842 with L = R = 72 and T = B = 36, portrait gives 451 x 770
                // and landscape gives 523 x 698. A null margin returns the full page.
                if (bIsLandscape)
                {
                    availableSize.Width -= this.Margin.Top + this.Margin.Bottom;
                    availableSize.Height -= this.Margin.Left + this.Margin.Right;
                }
                else
                {
                    availableSize.Width -= this.Margin.Left + this.Margin.Right;
                    availableSize.Height -= this.Margin.Top + this.Margin.Bottom;
                }
            }
            return availableSize;
        }		
	}
}
