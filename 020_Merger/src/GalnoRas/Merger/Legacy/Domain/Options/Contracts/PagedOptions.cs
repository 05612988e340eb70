using System.Collections.Generic;
using GalnoRas.Merger.Legacy.Domain.Format;

namespace GalnoRas.Merger.Legacy.Domain.Options.Contracts
{
    /// <summary>
    /// Defines basic settings which can be applied for opened page of Document
    /// </summary>
    [System.Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
    public abstract class PagedOptions : Options
    {
        /// <summary>
        /// Null means no page selection. Pages is then empty and PagesForDocument takes every page.
        /// Subclass constructors set this after the base has stored the format and password.
        /// </summary>
        internal IIntegerListHolder Selector;

        /// <summary>
        /// Initializes a new instance of the <see cref="PagedOptions"/> class for any file type.
        /// </summary>
        protected PagedOptions()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PagedOptions"/> class.
        /// </summary>
        /// <param name="fileFormat">
        /// The format of the file being loaded.
        /// </param>
        /// <param name="password">
        /// The password for opening an encrypted document.
        /// </param>
        protected PagedOptions(FileFormat fileFormat, string password)
            : base(fileFormat, password)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PagedOptions"/> class.
        /// </summary>
        /// <param name="fileFormat">
        /// The format of the file being loaded.
        /// </param>
        /// <param name="password">
        /// The password for opening an encrypted document.
        /// </param>
        /// <param name="selector">
        /// The selector of pages to be opened.
        /// </param>
        internal PagedOptions(FileFormat fileFormat, string password, IIntegerListHolder selector)
            : base(fileFormat, password)
        {
            Selector = selector;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PagedOptions"/> class.
        /// </summary>
        /// <param name="fileFormat">
        /// The format of the file being loaded.
        /// </param>
        /// <param name="password">
        /// The password for opening an encrypted document.
        /// </param>
        /// <param name="pageNumbers">
        /// Array of page numbers to be opened.
        /// </param>
        protected PagedOptions(FileFormat fileFormat, string password, int[] pageNumbers)
            : base(fileFormat, password)
        {
            Selector = new IntegerList(pageNumbers);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PagedOptions"/> class.
        /// </summary>
        /// <param name="fileFormat">
        /// The format of the file being loaded.
        /// </param>
        /// <param name="password">
        /// The password for opening an encrypted document.
        /// </param>
        /// <param name="pageNumbers">
        /// List of page numbers to be opened.
        /// </param>
        protected PagedOptions(FileFormat fileFormat, string password, List<int> pageNumbers)
            : base(fileFormat, password)
        {
            Selector = new IntegerList(pageNumbers);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PagedOptions"/> class.
        /// </summary>
        /// <param name="fileFormat">
        /// The format of the file being loaded.
        /// </param>
        /// <param name="password">
        /// The password for opening an encrypted document.
        /// </param>
        /// <param name="startNumber">
        /// Number of first page to be included.
        /// </param>
        /// <param name="endNumber">
        /// Number of last page to be included.
        /// </param>
        /// <param name="mode">
        /// Mode which defines whether page with <paramref name="startNumber"/> and <paramref name="endNumber"/> would be included or not.
        /// </param>
        protected PagedOptions(FileFormat fileFormat, string password, int startNumber, int endNumber, RangeMode mode)
            : base(fileFormat, password)
        {
            Selector = new RangePageSelector(startNumber, endNumber, mode);
        }

        /// <summary>
        /// Pages from document loaded with this options.
        /// </summary>
        public List<int> Pages
        {
            get
            {
                // Without a selector, a new empty list is returned on each call, so callers can
                // read empty as "no selection" without a null check.
                if (Selector != null)
                {
                    return Selector.GetIndexes();
                }
                else
                {
                    return new List<int>();
                }
            }
        }

        /// <summary>
        /// Return list of page numbers depends on document page count.
        /// </summary>
        /// <returns>
        /// List of page numbers.
        /// </returns>
        public List<int> PagesForDocument(int documentPageCount)
        {
            // An empty Pages, whether from no selector or from a selector yielding nothing, means
            // all pages, numbered from 1. For a documentPageCount of 3 the result is 1, 2, 3.
            List<int> list = Pages;
            if (list.Count == 0)
            {
                // A count of zero gives an empty list, and a negative count makes the List
                // constructor throw ArgumentOutOfRangeException.
                list = new List<int>(documentPageCount);
                for (int i = 1; i <= documentPageCount; i++)
                {
                    list.Add(i);
                }
            }

            // A non-empty selection is returned as is, without checking it against
            // documentPageCount.
            return list;
        }
    }
}
