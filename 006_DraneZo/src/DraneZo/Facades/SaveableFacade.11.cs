using System;
using System.IO;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents the base class of facades that are supporting saving.
    /// </summary>
    public abstract class SaveableFacade : Facade, ISaveableFacade, IFacade, IDisposable
    {
        /// <summary>Saves the document as file.</summary>
        /// <param name="destFile">
        ///   The destination file name.
        /// </param>
        public virtual void Save(string destFile)
        {
            // Both overloads fail early when no document is bound and otherwise delegate to
            // Document.Save. They are virtual so derived facades can run their own steps before
            // saving.
            AssertDocument();
            Document.Save(destFile);
        }

        /// <summary>Saves the document as stream.</summary>
        /// <param name="destStream">The destination stream.</param>
        public virtual void Save(Stream destStream)
        {
            AssertDocument();
            Document.Save(destStream);
        }
    }
}
