/*
 * Stores a CompressionNodeInfo content tree supplied by the caller and returns it through
 * ContentTree, the member used for ICompressionDocumentHierarchyInfo. Nothing else about the file
 * is read here.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class SevenZipDocumentInfo : DocumentInfo, ICompressionDocumentHierarchyInfo
    {
        private readonly CompressionNodeInfo _contentTree;

        internal SevenZipDocumentInfo(FileType fileType, long fileSize, CompressionNodeInfo contentTree) : base(fileType, fileSize)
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
