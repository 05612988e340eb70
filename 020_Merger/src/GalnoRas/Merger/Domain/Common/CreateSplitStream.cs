using System.IO;

namespace GalnoRas.Merger.Domain.Common
{
	/// <summary>
	/// Represents a delegate to create a stream for a split part
	/// </summary>
	/// <param name="number">Part number</param>
	/// <returns>Split part stream</returns>
	public delegate Stream CreateSplitStream(int number);
}
