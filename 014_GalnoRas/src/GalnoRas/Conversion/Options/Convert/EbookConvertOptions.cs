using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents conversion options for eBooks.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.CommonConvertOptions{GalnoRas.Conversion.FileTypes.EBookFileType}" />
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.IPageSizeConvertOptions" />
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.IPageOrientationConvertOptions" />
    [Serializable]
    public class EBookConvertOptions : CommonConvertOptions<EBookFileType>, IPageSizeConvertOptions, IDocumentLayoutOptions, IPageOrientationConvertOptions
    {
        // PageWidth and PageHeight property doesn't have backing field so we need to store it standalone
        private float _pageWidth;
        private float _pageHeight;

        /// <summary>
        /// Initializes a new instance of the <see cref="EBookConvertOptions"/> class.
        /// </summary>
        /// <remarks>
        /// Defaults:
        /// <list type="bullet">
        /// <item>
        /// <see cref="ConvertOptions{TFileTypes}.Format"/> is set to
        /// <see cref="EBookFileType">EBookFileTypes Epub</see> </item>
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
        public EBookConvertOptions()
        {            
            FallbackPageSize = PageSize.A4;
            Format = EBookFileType.Epub;
            PageSize = PageSize.Unset;
            PageOrientation = PageOrientation.Default;
        }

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
            
            yield return this.PageSize;
            yield return this.PageWidth;
            yield return this.PageHeight;
            yield return this.PageOrientation;
        }
    }
}
