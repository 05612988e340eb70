using System.Collections.Generic;
using GalnoRas.Merger.Domain.Format;

namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Trim procedure options
    /// </summary>
    public class TrimOptions : PagedOptions
    {
        /// <summary>
        /// Initialize options
        /// </summary>
        public TrimOptions()
        {
        }
        /// <summary>
        /// Initialize options
        /// </summary>
        /// <param name="fileFormat">File format</param>
        /// <param name="password">Password</param>
        /// <param name="pageNumbers">List of page numbers</param>
        public TrimOptions(FileFormat fileFormat, string password, List<int> pageNumbers) : base(fileFormat, password, pageNumbers)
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
        public TrimOptions(FileFormat fileFormat, string password, int startNumber, int endNumber, RangeMode mode) : base(fileFormat, password, startNumber, endNumber, mode)
        {
            
        }
    }
}
