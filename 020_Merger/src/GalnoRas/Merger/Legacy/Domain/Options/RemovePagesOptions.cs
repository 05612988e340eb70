using System;
using System.Collections.Generic;
using GalnoRas.Merger.Legacy.Domain.Format;
using GalnoRas.Merger.Legacy.Domain.Options.Contracts;

namespace GalnoRas.Merger.Legacy.Domain.Options
{
    /// <summary>
    /// Options that can be used in the ImageMerger.RemovePages method when removing pages from document.
    /// </summary>
    [Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
    public class RemovePagesOptions : PagedOptions
    {
        /// <summary>
        /// Initializes a new instance of RemovePagesOptions class.
        /// </summary>
        public RemovePagesOptions()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of RemovePagesOptions class.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="password">The password for encrypted documents.</param>
        /// <param name="pageNumbers">The list of page numbers.</param>
        public RemovePagesOptions(FileFormat fileFormat, string password, List<int> pageNumbers) : base(fileFormat, password, pageNumbers)
        {
        }

        /// <summary>
        /// Initializes a new instance of RemovePagesOptions class.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="password">The password for encrypted documents.</param>
        /// <param name="startNumber">The start page number.</param>
        /// <param name="endNumber">The end page number.</param>
        /// <param name="mode">The range mode.</param>
        public RemovePagesOptions(FileFormat fileFormat, string password, int startNumber, int endNumber, RangeMode mode) : base(fileFormat, password, startNumber, endNumber, mode)
        {
        }
    }
}
