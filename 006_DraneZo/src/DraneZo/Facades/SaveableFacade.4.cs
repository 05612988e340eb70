/*
 * Adds saving to a file path or a stream on top of the facade base. Both overloads call
 * AssertDocument and then pass the call straight to the document.
 */
using System;
using System.IO;

namespace DraneZo.Facades
{
    public abstract class SaveableFacade : Facade, ISaveableFacade, IFacade, IDisposable
    {
        public virtual void Save(string destFile)
        {
            AssertDocument();
            this.Document.Save(destFile);
        }

        public virtual void Save(Stream destStream)
        {
            AssertDocument();
            this.Document.Save(destStream);
        }
    }
}
