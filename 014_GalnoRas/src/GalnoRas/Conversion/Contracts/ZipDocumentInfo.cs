/*
 * Describes a ZIP source by file type and size, and exposes the archive content tree, received at
 * construction, through ICompressionDocumentHierarchyInfo.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// ZIP file information.
    /// </summary>
    public class ZipDocumentInfo : DocumentInfo, ICompressionDocumentHierarchyInfo
    {
        /// <summary>
        /// Set once in the constructor and never replaced; ContentTree returns it as given, so a
        /// null tree stays null.
        /// </summary>
        private readonly CompressionNodeInfo _contentTree;

        internal ZipDocumentInfo(FileType fileType, long size, CompressionNodeInfo contentTree) : base(fileType, size)
        {
            this._contentTree = contentTree;
        }

        /// <summary>
        /// Root's content tree.
        /// </summary>
        public CompressionNodeInfo ContentTree => this._contentTree;
    }
}
