using System.IO;
using DraneZo;

namespace DraneZo.Facades
{
    /// <summary>
    /// Base class for saveable facades.
    /// </summary>
    public abstract class SaveableFacade : Facade, ISaveableFacade
    {
        /// <summary>
        /// Save Facade information to specified location during operation.
        /// </summary>
        /// <param name="destFile">Output file.</param>
        public virtual void Save(string destFile)
        {
            // Both overloads require a bound document and write it with all edits made through the
            // facade so far.
            AssertDocument();
            Document.Save(destFile);
        }

        /// <summary>
        /// Save Facade information to specified stream.
        /// </summary>
        /// <param name="destStream">The output stream.</param>
        public virtual void Save(Stream destStream)
        {
            AssertDocument();
            Document.Save(destStream);
        }
    }
}
