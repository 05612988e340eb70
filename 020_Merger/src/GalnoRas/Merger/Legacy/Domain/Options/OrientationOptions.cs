using System;
using GalnoRas.Merger.Legacy.Domain.Format;
using GalnoRas.Merger.Legacy.Domain.Options.Contracts;

namespace GalnoRas.Merger.Legacy.Domain.Options
{
    /// <summary>
    /// Options that can be used in the ImageMerger.ChangeOrientation method when change document pages orientation.
    /// </summary>
    [Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
    public class OrientationOptions : PagedOptions
    {
        private OrientationMode mode;

        #region constructors
        internal OrientationOptions(OrientationMode mode, FileFormat fileFormat, string password, IIntegerListHolder pageInfo) : base(fileFormat, password)
        {
            Mode = mode;
            PageInfo = pageInfo;
        }

        /// <summary>
        /// Initializes a new instance of OrientationOptions class.
        /// </summary>
        /// <param name="mode">The orientation mode.</param>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="password">The password for encrypted documents.</param>
        public OrientationOptions(OrientationMode mode, FileFormat fileFormat, string password) : this(mode, fileFormat, password, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of OrientationOptions class.
        /// </summary>
        /// <param name="mode">The orientation mode.</param>
        /// <param name="pageNumbers">The list of page numbers.</param>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="password">The password for encrypted documents.</param>
        public OrientationOptions(OrientationMode mode, FileFormat fileFormat, string password, int[] pageNumbers) : this(mode, fileFormat, password)
        {
            PageInfo = new IntegerList(pageNumbers);
        }
        #endregion

        /// <summary>
        /// Gets or sets the orientation mode.
        /// </summary>
        public OrientationMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }
    }
}
