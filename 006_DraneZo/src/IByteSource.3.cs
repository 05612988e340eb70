internal interface IByteSource
{
    /// <summary>
    /// Returns raw bytes for a document key.
    /// </summary>
    byte[] GetBytes(IDocumentKey key);
}
