using GalnoRas.Comparison.Result;
using System.Collections.Generic;

namespace GalnoRas.Comparison.Interfaces
{
    /// <summary>
    /// PageCount and PagesInfo are set separately, so nothing here keeps PageCount equal to
    /// PagesInfo.Count. Size is a long, so sizes past int range fit.
    /// </summary>
    public interface IDocumentInfo
    {

        /// <summary>
        /// Gets or sets the type of the file.
        /// </summary>
        /// <value>
        /// The type of the file.
        /// </value>
        FileType FileType { get; set; }

        /// <summary>
        /// Gets or sets the page count.
        /// </summary>
        /// <value>
        /// The page count.
        /// </value>
        int PageCount { get; set; }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>
        /// The size.
        /// </value>
        long Size { get; set; }

        /// <summary>
        /// Gets or sets the pages info.
        /// </summary>
        /// <value>
        /// The pages info.
        /// </value>        
        List<PageInfo> PagesInfo { get; set; }
    }
}
