using System;

namespace GalnoRas.Merger.Exceptions
{
    /// <summary>
    /// Represents unknown document format exception
    /// </summary>
    public class FileTypeNotSupportedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileTypeNotSupportedException" /> class
        /// </summary>
        /// <param name="message">
        /// The message that describes the error
        /// </param>
        public FileTypeNotSupportedException(string message)
            : base(message)
        {
        }
    }
}
