/*
 * Holds a CPIO archive's base format and size facts together with a caller-built file and folder
 * tree, which ContentTree exposes.
 */
namespace GalnoRas.Conversion.Contracts
{
	using GalnoRas.Conversion.FileTypes;

	/// <summary>
	/// Represents CPIO document information.
	/// </summary>
	public class CpioDocumentInfo : DocumentInfo, ICompressionDocumentHierarchyInfo
	{
		private readonly CompressionNodeInfo _contentTree;

		internal CpioDocumentInfo(FileType format, long size, CompressionNodeInfo contentTree)
			: base(format, size)
		{
			// Only the reference is stored, so later GetOrAddChild calls on the tree show up
			// through ContentTree.
			_contentTree = contentTree;
		}

		/// <inheritdoc />
		public CompressionNodeInfo ContentTree => _contentTree;
	}
}
