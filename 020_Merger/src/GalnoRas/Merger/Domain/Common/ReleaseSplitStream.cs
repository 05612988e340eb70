using System.IO;

namespace GalnoRas.Merger.Domain.Common
{
	/// <summary>
	/// Represents a delegate to release a stream of a split part
	/// </summary>
	/// <param name="number">Part number</param>
	/// <param name="createSplitStream">Split part stream</param>
	public delegate void ReleaseSplitStream(int number, Stream createSplitStream);
}
