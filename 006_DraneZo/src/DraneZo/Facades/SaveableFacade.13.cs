/*
 * Adds saving to a facade: both Save overloads check that a document is bound, then write it to a
 * file path or a stream through Document.Save.
 */
using System;

namespace DraneZo.Facades
{
    /// <summary>Document content facade implements all common properties</summary>
    public abstract class SaveableFacade : Facade, ISaveableFacade, IFacade, 
      IDisposable
    {
      public virtual void Save(string destFile)
      {
        this.AssertDocument();
        this.Document.Save(destFile);
      }

      public virtual void Save(System.IO.Stream destStream)
      {
        this.AssertDocument();
        this.Document.Save(destStream);
      }
    }
}
