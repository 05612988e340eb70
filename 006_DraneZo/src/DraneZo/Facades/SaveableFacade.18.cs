using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace DraneZo.Facades
{
    /// <summary>
    /// Serves as a base class for all save-able facades.
    /// </summary>
    public abstract class SaveableFacade : Facade, ISaveableFacade
    {
        /// <summary>
        /// Saves the PDF document as a file at a specified location.
        /// </summary>
        /// <param name="destFile">Destination file name.</param>
        public virtual void Save(string destFile)
        {
            // Fails through AssertDocument before any output is written if no document is bound.
            AssertDocument();
            Document.Save(destFile);
        }

        /// <summary>
        /// Saves the PDF document to the specified stream.
        /// </summary>
        /// <param name="destStream">Destination stream.</param>
        public virtual void Save(Stream destStream)
        {
            // Same document check as the file overload.
            AssertDocument();
            Document.Save(destStream);
        }
    }
}
