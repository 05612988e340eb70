using System;
using System.IO;

namespace GalnoRas.Comparison.Common.Delegates
{
    /// <summary>
    /// Create page stream
    /// </summary>
    /// <param name="pageNumber">Page number</param>
    /// <returns>Stream instance </returns>
    public delegate Stream CreatePageStream(int pageNumber);

    /// <summary>
    /// Release page stream
    /// </summary>
    /// <param name="pageNumber">Page number</param>
    /// <param name="pageStream">Page stream</param>
    public delegate void ReleasePageStream(int pageNumber, Stream pageStream);
}
