namespace GalnoRas.Merger.Domain.Options
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Merger.Domain.Format;

    /// <summary>
    /// Defines document pages to which an operation should be applied.
    /// <para>Values mirrors "Specify page numbers" mode in UI</para>
    /// </summary>
    [Obsolete("Class is obsolete. Use option for method (for example, use SplitOptions for Split method).")]
    public class PagesOptions : PagedOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PagesOptions"/> class.
        /// </summary>
        public PagesOptions()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PagesOptions"/> class.
        /// </summary>
        /// <param name="fileFormat">File format.</param>
        /// <param name="password">file password.</param>
        /// <param name="pageNumbers">Page numbers collection.</param>
        public PagesOptions(FileFormat fileFormat, string password, List<int> pageNumbers) : base(fileFormat, password, pageNumbers)
        {
        }
    }
}
