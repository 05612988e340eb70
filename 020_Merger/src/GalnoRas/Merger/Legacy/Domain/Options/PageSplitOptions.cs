using System;
using GalnoRas.Merger.Exceptions;
using GalnoRas.Merger.Legacy.Domain.Format;
using GalnoRas.Merger.Legacy.Domain.Options.Contracts;

namespace GalnoRas.Merger.Legacy.Domain.Options
{
    /// <summary>
    /// Options that can be used in the ImageMerger.Split method when splitting file to several files.
    /// </summary>
    [Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
    public class PageSplitOptions : PagedOptions
    {
        private PageSplitMode mode;

        #region constructors
        /// <summary>
        /// Initializes a new instance of PageSplitOptions class.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        public PageSplitOptions(FileFormat fileFormat) : base(fileFormat, string.Empty, new System.Collections.Generic.List<int>())
        {
            this.SetParameters(fileFormat, PageSplitMode.Interval);
        }

        /// <summary>
        /// Initializes a new instance of PageSplitOptions class.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="pageNumbers">The page number array.</param>
        public PageSplitOptions(FileFormat fileFormat, int[] pageNumbers) : base(fileFormat, string.Empty, pageNumbers)
        {
            this.SetParameters(fileFormat, PageSplitMode.Interval);
        }

        /// <summary>
        /// Initializes a new instance of PageSplitOptions class.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="startNumber">The start page number.</param>
        /// <param name="endNumber">The end page number.</param>
        public PageSplitOptions(FileFormat fileFormat, int startNumber, int endNumber) : base(fileFormat, string.Empty, startNumber, endNumber, RangeMode.AllPages)
        {
            this.SetParameters(fileFormat, PageSplitMode.Pages);
        }

        /// <summary>
        /// Initializes a new instance of PageSplitOptions class.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="startNumber">The start page number.</param>
        /// <param name="endNumber">The end page number.</param>
        /// <param name="mode">The range mode.</param>
        public PageSplitOptions(FileFormat fileFormat, int startNumber, int endNumber, RangeMode mode) : base(fileFormat, string.Empty, startNumber, endNumber, mode)
        {
            this.SetParameters(fileFormat, PageSplitMode.Pages);
        }

        /// <summary>
        /// Initializes a new instance of PageSplitOptions class.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="mode">The page split mode.</param>
        /// <param name="pageNumbers">The array of page numbers.</param>
        public PageSplitOptions(FileFormat fileFormat, PageSplitMode mode, int[] pageNumbers) : base(fileFormat, string.Empty, pageNumbers)
        {
            this.SetParameters(fileFormat, mode);
        }

        /// <summary>
        /// Initializes a new instance of PageSplitOptions class.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="password">The password for encrypted documents.</param>
        /// <param name="pageNumbers">The array of page numbers.</param>
        public PageSplitOptions(FileFormat fileFormat, string password, int[] pageNumbers) : base(fileFormat, password, pageNumbers)
        {
            this.SetParameters(fileFormat, PageSplitMode.Interval);
        }

        /// <summary>
        /// Initializes a new instance of PageSplitOptions class.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="password">The password for encrypted documents.</param>
        /// <param name="startNumber">The start page number.</param>
        /// <param name="endNumber">The end page number.</param>
        public PageSplitOptions(FileFormat fileFormat, string password, int startNumber, int endNumber) : base(fileFormat, password, startNumber, endNumber, RangeMode.AllPages)
        {
            this.SetParameters(fileFormat, PageSplitMode.Pages);
        }

        /// <summary>
        /// Initializes a new instance of PageSplitOptions class.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="password">The password for encrypted documents.</param>
        /// <param name="startNumber">The start page number.</param>
        /// <param name="endNumber">The end page number.</param>
        /// <param name="mode">The range mode.</param>
        public PageSplitOptions(FileFormat fileFormat, string password, int startNumber, int endNumber, RangeMode mode) : base(fileFormat, password, startNumber, endNumber, mode)
        {
            this.SetParameters(fileFormat, PageSplitMode.Pages);
        }

        /// <summary>
        /// Initializes a new instance of PageSplitOptions class.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="mode">The page split mode.</param>
        /// <param name="password">The password for encrypted documents.</param>
        /// <param name="pageNumbers">The array of page numbers.</param>
        public PageSplitOptions(FileFormat fileFormat, string password, PageSplitMode mode, int[] pageNumbers) : base(fileFormat, password, pageNumbers)
        {
            this.SetParameters(fileFormat, mode);
        }
        #endregion

        /// <summary>
        /// Gets the split mode.
        /// </summary>
        public PageSplitMode Mode
        {
            get { return mode; }
        }

        /// <summary>
        /// Sets the split mode for automatic splitting.
        /// </summary>
        /// <param name="mode">The split mode.</param>
        private void SetParameters(PageSplitMode mode)
        {
            this.mode = mode;
        }

        /// <summary>
        /// Sets the parameters.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="mode">The split mode.</param>
        private void SetParameters(FileFormat fileFormat, PageSplitMode mode)
        {
            this.SetParameters(mode);
            this.Validate(fileFormat);
        }

        /// <summary>
        /// Validate split mode with some document formats.
        /// </summary>
        /// <param name="fileFormat">The document format.</param>
        private void Validate(FileFormat fileFormat)
        {
            switch (fileFormat)
            {
                case FileFormat.HTML:
                case FileFormat.EPub:
                case FileFormat.Markdown:
                    throw new FileTypeNotSupportedException(string.Format(Messages.FileTypePageSplittingNotSupported, fileFormat));
            }
        }
    }
}
