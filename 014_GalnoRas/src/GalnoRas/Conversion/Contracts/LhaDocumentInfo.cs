/*
 * Wraps an LHA archive's base facts together with a tree of its files and folders built elsewhere
 * and handed in.
 */
namespace GalnoRas.Conversion.Contracts
{
	using GalnoRas.Conversion.FileTypes;

	/// <summary>
	/// Represents LHA document information.
	/// </summary>
	public class LhaDocumentInfo : DocumentInfo, ICompressionDocumentHierarchyInfo
	{
		private readonly CompressionNodeInfo _contentTree;

		internal LhaDocumentInfo(FileType format, long size, CompressionNodeInfo contentTree)
			: base(format, size)
		{
			// Stored as given; a null tree would make ContentTree return null.
			_contentTree = contentTree;
		}

		/// <inheritdoc />
		public CompressionNodeInfo ContentTree => _contentTree;
	}
}
