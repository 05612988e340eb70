/*
 * Holds a CompressionNodeInfo content tree built and passed in by the caller, exposing it as
 * ContentTree for ICompressionDocumentHierarchyInfo. No archive content is read in this class.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class RarDocumentInfo : DocumentInfo, ICompressionDocumentHierarchyInfo
    {
        private readonly CompressionNodeInfo _contentTree;

        internal RarDocumentInfo(FileType fileType, long fileSize, CompressionNodeInfo contentTree) : base(fileType, fileSize)
        {
            _contentTree = contentTree;
        }

        public CompressionNodeInfo ContentTree
        {
            get
            {
                return _contentTree;
            }
        }
    }
}
