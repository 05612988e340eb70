namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Allows to get compression document hierarchy info.
    /// </summary>
    public interface ICompressionDocumentHierarchyInfo
    {
        /// <summary>
        /// Gets the compression node info.
        /// </summary>
        CompressionNodeInfo ContentTree { get; }
    }
}
