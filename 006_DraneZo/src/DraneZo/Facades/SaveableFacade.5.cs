using System.IO;

namespace DraneZo.Facades
{
    /// <summary>
    /// Base class for facades that can save the bound document.
    /// </summary>
    public abstract class SaveableFacade : Facade, ISaveableFacade
    {
        /// <summary>
        /// Saves PDF document to file.
        /// <param name="destFile">A file to save PDF document.</param> 
        /// </summary>
        public virtual void Save(string destFile)
        {
            // AssertDocument runs first, so a facade without a bound document fails here before
            // Document is used.
            AssertDocument();
            Document.Save(destFile);
        }

        /// <summary>
        /// Saves PDF document into Stream.
        /// <param name="destStream">Stream to save PDF document.</param>    
        /// </summary>
        public virtual void Save(Stream destStream)
        {
            AssertDocument();
            Document.Save(destStream);
        }
    }
}
