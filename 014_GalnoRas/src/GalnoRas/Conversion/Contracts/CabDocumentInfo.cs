/*
 * Document info for CAB archives that adds the given compression node tree to the file type and
 * size and exposes it as ContentTree.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class CabDocumentInfo : DocumentInfo, ICompressionDocumentHierarchyInfo
    {
        private readonly CompressionNodeInfo hierarchy;

        internal CabDocumentInfo(FileType fileType, long size, CompressionNodeInfo hierarchy) : base(fileType, size)
        {
            this.hierarchy = hierarchy;
        }

        public CompressionNodeInfo ContentTree => hierarchy;
    }
}
