namespace DraneZo.Facades
{
    using System.IO;

    /// <summary>
    /// Represents an base class for all saveable facades.
    /// </summary>
    public abstract class SaveableFacade : Facade, ISaveableFacade
    {
        /// <summary>
        /// Saves the result PDF to a file.
        /// </summary>
        /// <param name="destFile">Name of a file to save to.</param>
        public virtual void Save(string destFile)
        {
            // Throws through AssertDocument when no document is bound. Both overloads are virtual,
            // so an override decides what happens before the document is written.
            this.AssertDocument();
            this.Document.Save(destFile);
        }

        /// <summary>
        /// Saves the result PDF to a specified stream.
        /// </summary>
        /// <param name="destStream">Stream to be used as destination.</param>
        public virtual void Save(Stream destStream)
        {
            this.AssertDocument();
            this.Document.Save(destStream);
        }
    }
}
