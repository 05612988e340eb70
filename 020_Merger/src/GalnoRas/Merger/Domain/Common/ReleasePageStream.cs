using System.IO;

namespace GalnoRas.Merger.Domain.Common
{
	/// <summary>
	/// Represents a delegate to release a stream of a page
	/// </summary>
	/// <param name="pageNumber">Page number</param>
	/// <param name="createPageStream">Page stream</param>
	public delegate void ReleasePageStream(int pageNumber, Stream createPageStream);
}
