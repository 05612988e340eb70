using System.IO;

namespace DraneZo.Facades
{
    /// <summary>
    /// Saveable facade which can be saved into file, stream, ...
    /// </summary>
    public abstract class SaveableFacade : Facade, ISaveableFacade
    {
        /// <summary>
        /// Save document to specified file
        /// </summary>
        public virtual void Save(string destFile)
        {
            // Both overloads check the bound document before saving. Overrides can add work before
            // delegating here.
            AssertDocument();
            Document.Save(destFile);
        }
        
        /// <summary>
        /// Save document to specified stream
        /// </summary>
        public virtual void Save(Stream destStream)
        {
            AssertDocument();
            Document.Save(destStream);
        }
    }
}
