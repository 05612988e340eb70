using System;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents document information.
    /// </summary>    
    public interface IDocumentInfo
    {
        /// <summary>
        /// Gets the number of page which the document contains.
        /// </summary>
        int PagesCount { get; }

        /// <summary>
        /// Gets the format of document.
        /// </summary>
        string Format { get; }

        /// <summary>
        /// Gets the size in bytes of document.
        /// </summary>
        long Size { get; }

        /// <summary>
        /// Gets the creation date of document.
        /// </summary>
        DateTime CreationDate { get; }

        /// <summary>
        /// Gets an array with name of properties.
        /// </summary>
        /// <returns>Returns an array with name of properties.</returns>
        string[] PropertyNames { get; }        

        /// <summary>
        /// Gets a property value of document.
        /// </summary>
        /// <param name="propertyName">The name of property.</param>
        object this[string propertyName] { get; }
    }
}
