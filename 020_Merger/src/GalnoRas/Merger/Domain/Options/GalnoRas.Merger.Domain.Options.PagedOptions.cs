using System;
using System.Collections.Generic;
using GalnoRas.Merger.Domain.Format;

namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Base class which represents properties and methods for options which supports page selection
    /// </summary>
    public abstract class PagedOptions : Options
    {
        /// <summary>
        /// This is null when the parameterless or format-and-password constructor was used; Pages
        /// treats null as no selection.
        /// </summary>
        internal PageSelection pageSelection;

        /// <summary>
        /// Initialize options
        /// </summary>
        protected PagedOptions()
        {
        }
        /// <summary>
        /// Initialize options
        /// </summary>
        /// <param name="fileFormat">File format</param>
        /// <param name="password">Password</param>
        protected PagedOptions(FileFormat fileFormat, string password) : base(fileFormat, password)
        {
            
        }

        /// <summary>
        /// This internal overload accepts any ready-made selection, including null.
        /// </summary>
        internal PagedOptions(FileFormat fileFormat,  string password,  PageSelection selection) : base(fileFormat, password)
        {
            pageSelection = selection;
        }
		
        /// <summary>
        /// Initialize options
        /// </summary>
        /// <param name="fileFormat">File format</param>
        /// <param name="password">Password</param>
        /// <param name="pageNumbers">Array of page numbers</param>
        protected PagedOptions(FileFormat fileFormat, string password, int[] pageNumbers) : base(fileFormat, password)
        {
            // The array and list overloads both wrap the numbers in a PageNumbersSelection; any
            // validation is left to that class.
            pageSelection = new PageNumbersSelection(pageNumbers);
        }
        /// <summary>
        /// Initialize options
        /// </summary>
        /// <param name="fileFormat">File format</param>
        /// <param name="password">Password</param>
        /// <param name="pageNumbers">List of page numbers</param>
        protected PagedOptions(FileFormat fileFormat, string password, List<int> pageNumbers) : base(fileFormat, password)
        {
            pageSelection = new PageNumbersSelection(pageNumbers);
        }
        /// <summary>
        /// Initialize options
        /// </summary>
        /// <param name="fileFormat">File format</param>
        /// <param name="password">Password</param>
        /// <param name="startNumber">Start number</param>
        /// <param name="endNumber">End number</param>
        /// <param name="mode">Mode</param>
        protected PagedOptions(FileFormat fileFormat, string password, int startNumber, int endNumber, RangeMode mode) : base(fileFormat, password)
        {
            // Range limits and mode are passed through unchecked here.
            pageSelection = new PageRangeSelection(startNumber, endNumber, mode);
        }

        /// <summary>
        /// List of page numbers
        /// </summary>
        public List<int> Pages {
            // Every read builds a new list from the selection, so changes to the returned list do
            // not change the options.
            get
            {
                if (pageSelection != null)
                {
                    return pageSelection.GetPageNumbers();
                }
                // No selection gives an empty list, which PagesForDocument reads as all pages.
                return new List<int>();
            }
        }
        /// <summary>
        /// The list of page numbers for specified document page count
        /// </summary>
        /// <param name="documentPageCount">Document page count</param>
        /// <returns>Page numbers</returns>
        public List<int> PagesForDocument(int documentPageCount)
        {
            var list = this.Pages;
            if (list.Count == 0)
            {
                // Capacity is set to documentPageCount; a negative count makes the List
                // constructor throw. A count of 0 yields an empty list.
                list = new List<int>(documentPageCount);
                for (var i = 1; i <= documentPageCount; i++)
                {
                    list.Add(i);
                }
            }


            // An explicit selection is returned as is, even if it names pages beyond
            // documentPageCount.
            return list;
        }
    }
}
