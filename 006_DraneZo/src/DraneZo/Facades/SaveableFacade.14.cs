using System;
using System.IO;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents any facades which can be saved in file system.
    /// </summary>
    public abstract class SaveableFacade : Facade, ISaveableFacade, IFacade, IDisposable
    {
        /// <summary>
        /// Saves PDF document.
        /// </summary>
        /// <param name="destFile">
        /// The name of the destinations file to save the document to.
        /// </param>
        public virtual void Save(string destFile)
        {
            // The document check comes first, so a facade without a document fails before the
            // destination file is touched.
            AssertDocument();
            Document.Save(destFile);
        }

        /// <summary>
        /// Saves PDF document to other stream.
        /// </summary>
        /// <param name="destStream">
        /// Destination PDF stream.
        /// </param>
        public virtual void Save(Stream destStream)
        {
            // Same order for streams: nothing is written to destStream unless the check passes.
            AssertDocument();
            Document.Save(destStream);
        }
    }
}
