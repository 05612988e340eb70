using System.Collections.Generic;
using GalnoRas.Merger.Domain.Format;

namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// RemovePages procedure options
    /// </summary>
    public class RemovePagesOptions : PagedOptions
    {
        /// <summary>
        /// Initialize options
        /// </summary>
        public RemovePagesOptions()
        {
        }

        /// <summary>
        /// Initialize options
        /// </summary>
        /// <param name="fileFormat">File format</param>
        /// <param name="password">Password</param>
        /// <param name="pageNumbers">List of page numbers</param>
        public RemovePagesOptions(FileFormat fileFormat, string password, List<int> pageNumbers) : base(fileFormat, password, pageNumbers)
        {
            
        }
        /// <summary>
        /// Initialize options
        /// </summary>
        /// <param name="fileFormat">File format</param>
        /// <param name="password">Password</param>
        /// <param name="startNumber">Start number</param>
        /// <param name="endNumber">End number</param>
        /// <param name="mode">Mode</param>
        public RemovePagesOptions(FileFormat fileFormat, string password, int startNumber, int endNumber, RangeMode mode) : base(fileFormat, password, startNumber, endNumber, mode)
        {
            
        }
    }
}
