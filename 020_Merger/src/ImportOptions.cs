/*
 * Builds import settings from a file format and password, optionally limited to pages given as a
 * selection, a list of page numbers or a start-to-end range.
 */
using System.Collections.Generic;

internal sealed class ImportOptions : ExtractParameters
{
    internal ImportOptions(FileFormat2 fileFormat, string password, PageSelection pageSelection) : base(fileFormat, password, pageSelection) { }
    public ImportOptions(FileFormat2 fileFormat, string password) : base(fileFormat, password) { }
        /// <summary>
        /// Runs the two-argument constructor first, then sets the inherited source to the listed
        /// pages.
        /// </summary>
        public ImportOptions(FileFormat2 fileFormat, string password, int[] pageNumbers) : this(fileFormat, password) { source = new IntListValue(pageNumbers); }
        public ImportOptions(FileFormat2 fileFormat, string password, List<int> pageNumbers) : this(fileFormat, password) { source = new IntListValue(pageNumbers); }
        /// <summary>
        /// The range kind is passed on unchanged with both bounds.
        /// </summary>
        public ImportOptions(FileFormat2 fileFormat, string password, int startPage, int endPage, RangeKind rangeKind) : this(fileFormat, password) { source = new PageRangeSelector(startPage, endPage, rangeKind); }
}
