/*
 * Pairs an ISO image's base document facts with the file and folder tree handed in by the caller,
 * which ContentTree exposes.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
	/// <summary>
	/// Represents ISO document information.
	/// </summary>
	public class IsoDocumentInfo : DocumentInfo, ICompressionDocumentHierarchyInfo
	{
		private readonly CompressionNodeInfo _contentTree;

		internal IsoDocumentInfo(FileType format, long size, CompressionNodeInfo contentTree)
			: base(format, size)
		{
			// The tree is kept by reference, not copied, so nodes added to it later stay visible.
			_contentTree = contentTree;
		}

		/// <inheritdoc />
		public CompressionNodeInfo ContentTree => _contentTree;
	}
}
