using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents common conversion options class.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.ConvertOptions{TFileType}" />
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.IWatermarkedConvertOptions" />
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.IPagedConvertOptions" />
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.IPageRangedConvertOptions" />
    [Serializable]
    public abstract class CommonConvertOptions<TFileType> : ConvertOptions<TFileType>, IWatermarkedConvertOptions, IPageRangedConvertOptions where TFileType : FileType
    {
        protected CommonConvertOptions()
        {
            PageNumber = 1;
            PagesCount = Int32.MaxValue;
            Pages = new List<int>();
        }

        /// <summary>
        /// Gets or sets watermark options.
        /// </summary>
        /// <value>
        /// The watermark.
        /// </value>
        public WatermarkOptions Watermark { get; set; }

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
        /// Gets or sets specific page numbers to convert.
        /// </summary>
        /// <value>
        /// The pages.
        /// </value>
        public List<int> Pages { get; set; }
    }
}
