using System.IO;
using DraneZo;

namespace DraneZo.Facades
{
    /// <summary>
    /// Provides base implementation of pdf facade supporting saving.
    /// </summary>
    public abstract class SaveableFacade : Facades.Facade, ISaveableFacade
    {
        /// <summary>
        /// Saves the document to a specified physical file.
        /// </summary>
        /// <param name="destFile">Path of the file.</param>
        public virtual void Save(string destFile)
        {
            // Checks for a loaded document before anything is written to the path.
            AssertDocument();
            Document.Save(destFile);
        }

        /// <summary>
        /// Saves the document to the given Stream.
        /// </summary>
        /// <param name="destStream">Stream to save to.</param>
        public virtual void Save(Stream destStream)
        {
            // Same document check as the path overload, before the stream is touched.
            AssertDocument();
            Document.Save(destStream);
        }
    }
}
