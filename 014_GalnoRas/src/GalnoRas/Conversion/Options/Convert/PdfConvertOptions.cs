using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents conversion options for pdf documents.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.CommonConvertOptions{GalnoRas.Conversion.FileTypes.PdfFileType}" />
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.IPageMarginConvertOptions" />
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.IPageSizeConvertOptions" />
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.IPageOrientationConvertOptions" />
    [Serializable]
    public partial class PdfConvertOptions : CommonConvertOptions<PdfFileType>, IPageMarginConvertOptions, IPageSizeConvertOptions, IDocumentLayoutOptions, IPageOrientationConvertOptions
    {
        // PageWidth and PageHeight property doesn't have backing field so we need to store it standalone
        private float _pageWidth;
        private float _pageHeight;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfConvertOptions"/> class.
        /// </summary>
        /// <remarks>
        /// Defaults:
        /// <list type="bullet">
        /// <item>
        /// <see cref="ConvertOptions{TFileTypes}.Format"/> is set to
        /// <see cref="PdfFileType">PdfFileTypes Pdf</see> </item>
        /// <item>
        /// <see cref="PdfConvertOptions"/> is set to 96, Value ranges: <code>(0; ∞)</code>
        /// </item>
        /// <item>
        /// <see cref="PdfConvertOptions"/> is set, other properties are <c>null</c>
        /// </item>
        /// <item>
        /// <see cref="PdfConvertOptions"/> is set to <c>none</c>
        /// </item>
        /// <item>
        /// <see cref="IPageSizeConvertOptions.FallbackPageSize"/> is set to
        /// <see cref="PageSize.A4"/> </item>
        /// <item>
        /// <see cref="PageSize"/> is set to
        /// <see cref="PageSize.Unset"/> </item>
        /// <item>
        /// <see cref="PageOrientation"/> is set to
        /// <see cref="PageOrientation.Default"/> </item>
        /// </list>
        /// </remarks>
        public PdfConvertOptions()
        {
            Format = PdfFileType.Pdf;
            Dpi = 96;
            PdfOptions = new PdfOptions();
            Rotate = Rotation.None;
            PageSize = PageSize.Unset;
            FallbackPageSize = PageSize.A4;
            PageOrientation = PageOrientation.Default;
        }

        /// <summary>
        /// Gets or sets the dpi.
        /// <para/>
        /// The dpi resolution. This is the horizontal and vertical values for DPI. Default is 96.
        /// </summary>
        /// <value>
        /// The dpi.
        /// </value>
        public int Dpi { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>        
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the size of the top margin of a page in returned PDF document.
        /// <para/>
        /// Default value is <c>null</c>.
        /// </summary>
        /// <value>
        /// The size of the top margin of a page in point values.
        /// </value>
        public float? MarginTop { get; set; }

        /// <summary>
        /// Gets or sets the size of the bottom margin of a page in returned PDF document.
        /// <para/>
        /// Default value is <c>null</c>.
        /// </summary>
        /// <value>
        /// The size of the bottom margin of a page in point values.
        /// </value>
        public float? MarginBottom { get; set; }

        /// <summary>
        /// Gets or sets the size of the left margin of a page in returned PDF document.
        /// <para/>
        /// Default value is <c>null</c>.
        /// </summary>
        /// <value>
        /// The size of the left margin of a page in point values.
        /// </value>
        public float? MarginLeft { get; set; }

        /// <summary>
        /// Gets or sets the size of the right margin of a page in returned PDF document.
        /// <para/>
        /// Default value is <c>null</c>.
        /// </summary>
        /// <value>
        /// The size of the right margin of a page in point values.
        /// </value>
        public float? MarginRight { get; set; }

        /// <summary>
        /// Gets or sets the pdf options.
        /// </summary>
        /// <value>
        /// The pdf options.
        /// </value>
        public PdfOptions PdfOptions { get; set; }

        /// <summary>
        /// Gets or sets the resulting document rotation.
        /// </summary>
        /// <value>
        /// The rotate.
        /// </value>
        public Rotation Rotate { get; set; }

        /// <summary>
        /// Gets or sets the page size that is used when there is no page size information in the original document.
        /// <para/>
        /// The default value is <see cref="PageSize.A4"/>.
        /// </summary>
        /// <value>
        /// The fallback size of the page.
        /// </value>
        public PageSize FallbackPageSize { get; set; }

        PageSize IDocumentLayoutOptions.GetFallbackPageSize()
        {
            return FallbackPageSize;
        }

        void IDocumentLayoutOptions.SetFallbackPageSize(PageSize fallbackPageSize)
        {
            FallbackPageSize = fallbackPageSize;
        }

        /// <summary>
        /// Gets or sets the size of the page.
        /// </summary>
        /// <value>
        /// The size of the page.
        /// </value>
        public PageSize PageSize { get; set; }

        /// <summary>
        /// Gets or sets the width of the page.
        /// </summary>
        /// <value>
        /// The width of the page.
        /// </value>
        public float PageWidth
        {
            get
            {
                return _pageWidth;
            }
            set
            {
                this.PageSize = PageSize.Custom;
                _pageWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of the page.
        /// </summary>
        /// <value>
        /// The height of the page.
        /// </value>
        public float PageHeight
        {
            get
            {
                return _pageHeight;
            }
            set
            {
                this.PageSize = PageSize.Custom;
                _pageHeight = value; ;
            }
        }


        /// <summary>
        /// Gets or sets the orientation of the page.
        /// </summary>
        /// <value>
        /// The orientation of the page.
        /// </value>
        public PageOrientation PageOrientation { get; set; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return base.GetEqualityComponents();
            yield return this.Dpi;
            yield return this.Password;
            yield return this.MarginTop;
            yield return this.MarginBottom;
            yield return this.MarginLeft;
            yield return this.MarginRight;
            yield return this.PdfOptions;
            yield return this.Rotate;
            yield return this.PageSize;
            yield return this.PageWidth;
            yield return this.PageHeight;            
            yield return this.PageOrientation;
            yield return this.Watermark;
            yield return this.PageNumber;
            yield return this.PagesCount;
            yield return this.Pages;
        }
    }
}
