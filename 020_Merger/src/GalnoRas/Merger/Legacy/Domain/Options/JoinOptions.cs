using System.Collections.Generic;
using GalnoRas.Merger.Legacy.Domain.Format;
using GalnoRas.Merger.Legacy.Domain.Options.Contracts;

namespace GalnoRas.Merger.Legacy.Domain.Options
{
    /// <summary>
    /// Defines options for join documents.
    /// </summary>
    [System.Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
    public class JoinOptions : PagedOptions
    {
        /// <summary>
        /// Internal so library code can pass any IIntegerListHolder, not just the list and range
        /// forms offered publicly.
        /// </summary>
        internal JoinOptions(FileFormat fileFormat, string password, IIntegerListHolder selector)
            : base(fileFormat, password, selector)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JoinOptions"/> class.
        /// </summary>
        /// <param name="fileFormat">
        /// File format of the source file.
        /// </param>
        /// <param name="password">
        /// The password for opening an encrypted document.
        /// </param>
        public JoinOptions(FileFormat fileFormat, string password)
            : base(fileFormat, password)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JoinOptions"/> class.
        /// </summary>
        /// <param name="fileFormat">
        /// File format of the source file.
        /// </param>
        /// <param name="password">
        /// The password for opening an encrypted document.
        /// </param>
        /// <param name="pageNumbers">
        /// Page numbers of document pages that will be joined.
        /// </param>
        public JoinOptions(FileFormat fileFormat, string password, int[] pageNumbers)
            : this(fileFormat, password)
        {
            // This chains to the constructor without a selection, so the format and password are
            // stored first. The selector set here then limits the join to these pages instead of
            // all of them.
            Selector = new IntegerList(pageNumbers);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JoinOptions"/> class.
        /// </summary>
        /// <param name="fileFormat">
        /// File format of the source file.
        /// </param>
        /// <param name="password">
        /// The password for opening an encrypted document.
        /// </param>
        /// <param name="pageNumbers">
        /// Page numbers of document pages that will be joined.
        /// </param>
        public JoinOptions(FileFormat fileFormat, string password, List<int> pageNumbers)
            : this (fileFormat, password)
        {
            Selector = new IntegerList(pageNumbers);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JoinOptions"/> class.
        /// </summary>
        /// <param name="fileFormat">
        /// File format of the source file.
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
        /// Mode which defines whether page with <paramref name="startNumber"/> and <paramref name="endNumber"/> will be included or not.
        /// </param>
        public JoinOptions(FileFormat fileFormat, string password, int startNumber, int endNumber, RangeMode mode)
            : this(fileFormat, password)
        {
            // This takes a range selector instead of a list, and the mode decides whether
            // startNumber and endNumber themselves are taken.
            Selector = new RangePageSelector(startNumber, endNumber, mode);
        }
    }
}
