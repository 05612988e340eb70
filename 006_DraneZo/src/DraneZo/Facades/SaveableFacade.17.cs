/*
 * Lets facades save their document to a file path or a stream, calling AssertDocument first and
 * then passing the destination to the document's own Save.
 */
using System.IO;

namespace DraneZo.Facades
{
    public abstract class SaveableFacade : Facade, ISaveableFacade
    {
        #region ISaveableFacade methods

        public virtual void Save(string destFile)
        {
            // AssertDocument runs before Document is used, so any error it raises comes before
            // anything is saved.
            this.AssertDocument();
            this.Document.Save(destFile);
        }

        public virtual void Save(Stream destStream)
        {
            this.AssertDocument();
            this.Document.Save(destStream);
        }

        #endregion
    }
}
