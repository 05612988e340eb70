using System.IO;

namespace DraneZo.Facades
{
    /// <summary>
    /// Abstract base class for concreted writable facades.
    /// </summary>
    public abstract class SaveableFacade : Facade, ISaveableFacade
    {
        /// <summary>
        /// Saves the document's content to the file's path.
        /// </summary>
        /// <param name="destFile"><see cref="string"/>Destination file path.</param>
        public virtual void Save(string destFile)
        {
            // Both overloads check that a document is bound before saving. Overrides should keep
            // that check before delegating to Document.Save.
            AssertDocument();          
            Document.Save(destFile);
        }

        /// <summary>
        /// Saves the document's content to a stream.
        /// </summary>
        /// <param name="destStream"><see cref="Stream"/>Destination stream..</param>
        public virtual void Save(Stream destStream)
        {
            AssertDocument();
            Document.Save(destStream);
        }

    }
}
