using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents conversion options for finance documents.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Options.Convert.ConvertOptions{GalnoRas.Conversion.FileTypes.FinanceFileType}" />
    [Serializable]
    public class FinanceConvertOptions : ConvertOptions<FinanceFileType>, IPagedConvertOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FinanceConvertOptions"/> class.        
        /// <para/>
        /// If source file is multi-pages it will be converted into one page.
        /// </summary>
        /// <remarks>
        /// Defaults:
        /// <list type="bullet">
        /// <item>
        /// <see cref="ConvertOptions{TFileTypes}.Format"/> is set to
        /// <see cref="FinanceFileType">FinanceFileTypes Xbrl</see> </item>
        /// <item>
        /// <see cref="IPagedConvertOptions.PageNumber"/> is set to <c>1</c>
        /// </item>
        /// <item>
        /// <see cref="IPagedConvertOptions.PagesCount"/> is set to <c>1</c>
        /// </item>
        /// </list>
        /// </remarks>
        public FinanceConvertOptions()
        {
            Format = FinanceFileType.Xbrl;
            PageNumber = 1;
            PagesCount = 1;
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
    }
}
