using System.IO;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents a facade for a document that supports saving functionality
    /// </summary>
    public abstract class SaveableFacade : Facade, ISaveableFacade
    {
        #region Public Methods

        /// <summary>
        /// Saves the modified document.
        /// </summary>
        /// <param name="destFile">The file where the modified document will be saved.</param>
        public virtual void Save(string destFile)
        {
            // Both Save overloads check the bound document first and then delegate to
            // Document.Save. Because they are virtual, an override can run its own steps before
            // saving.
            this.AssertDocument();
            this.Document.Save(destFile);
        }
        /// <summary>
        /// Saves the modified document to the stream.
        /// </summary>
        /// <param name="destStream">The output stream where the modified document will be saved.</param>
        public virtual void Save(Stream destStream)
        {
            this.AssertDocument();
            this.Document.Save(destStream);
        }

        #endregion
    }
}
