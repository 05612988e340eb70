using System.Collections.Generic;
using GalnoRas.Merger.Domain.Format;

namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// This class is a container of options available for split operations. 
    /// </summary>
    [System.Obsolete("Class is obsolete. Use PageSplitOptions class instead.")]
    public class SplitOptions : PagedOptions
    {
        #region ctor

        /// <summary>
        /// Constructs a new instance of the <see cref="SplitOptions"/> class.
        /// </summary>
        public SplitOptions()
        {

        }

        /// <summary>
        /// Constructs a new instance of the <see cref="SplitOptions"/> class.
        /// </summary>
        /// <param name="fileFormat">File Format of the source document. Defines the source document file format. All pages will be exracted as this property value.</param>
        /// <param name="password">A password for source file. Set if the source document is encrypted.</param>
        /// <param name="pageNumbers">List of page numbers to be extracted. If list is empty extract all pages.</param>
        public SplitOptions(FileFormat fileFormat, string password, List<int> pageNumbers)
            : base(fileFormat, password, pageNumbers)
        {

        }

        /// <summary>
        /// Constructs a new instance of the <see cref="SplitOptions"/> class.
        /// </summary>
        /// <param name="fileFormat">File Format of the source document. Defines the source document file format. All pages will be exracted as this property value.</param>
        /// <param name="password">A password for source file. Set if the source document is encrypted.</param>
        /// <param name="startNumber">Start number of document's pages to be extracted according to <c>Mode</c> property.</param>
        /// <param name="endNumber">End number of document's pages to be extracted according to <c>Mode</c> property.</param>
        /// <param name="mode"><c>EndNumber</c> processing mode. If the field is empty signals to extract all pages.</param>
        public SplitOptions(FileFormat fileFormat, string password, int startNumber, int endNumber, RangeMode mode)
            : base(fileFormat, password, startNumber, endNumber, mode)
        {

        }

        #endregion
    }
}
