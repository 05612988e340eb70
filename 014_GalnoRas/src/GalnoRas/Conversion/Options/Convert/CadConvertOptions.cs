using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents conversion options for CAD documents.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.ConvertOptions{GalnoRas.Conversion.FileTypes.CadFileType}" />
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.IPagedConvertOptions" />
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.IPageSizeConvertOptions" />
    [Serializable]
    public class CadConvertOptions : ConvertOptions<CadFileType>, IPagedConvertOptions, IPageSizeConvertOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CadConvertOptions"/> class.
        /// <para/>
        /// If source file is multi-pages it will be converted into one page.
        /// </summary>
        /// <remarks>
        /// Defaults:
        /// <list type="bullet">
        /// <item>
        /// <see cref="ConvertOptions{TFileTypes}.Format"/> is set to
        /// <see cref="CadFileType">CadFileTypes Dwf</see> </item>
        /// <item>
        /// <see cref="IPagedConvertOptions.PageNumber"/> is set to <c>1</c>
        /// </item>
        /// <item>
        /// <see cref="IPagedConvertOptions.PagesCount"/> is set to <c>1</c>
        /// </item>
        /// </list>
        /// </remarks>
        public CadConvertOptions()
        {
            this.Format = CadFileType.Dwf;
            this.PageNumber = 1;
            this.PagesCount = 1;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return base.GetEqualityComponents();
        }

        /// <summary>
        /// Gets or sets the page current page.
        /// </summary>
        /// <value>
        /// The index of the page.
        /// </value>
        public int PageNumber { get; set; }

        /// <summary>
        /// Gets or sets the count of pages.
        /// </summary>
        /// <value>
        /// The count of pages.
        /// </value>
        public int PagesCount { get; set; }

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
        public float PageWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of the page.
        /// </summary>
        /// <value>
        /// The height of the page.
        /// </value>
        public float PageHeight { get; set; }
    }
}
