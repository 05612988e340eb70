using System.IO;

namespace GalnoRas.Merger.Domain.Common
{
	/// <summary>
	/// Represents a delegate to create a stream from a page
	/// </summary>
	/// <param name="pageNumber">Page number</param>
	/// <returns>Page stream</returns>
	public delegate Stream CreatePageStream(int pageNumber);
}
