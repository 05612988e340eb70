using System;
namespace DraneZo.Exceptions
{
    /// <summary>
	/// The exception that is thrown when a <see cref="Cgm.CgmImage"/> stream is somehow invalid.
	/// </summary>
	public sealed class InvalidCgmFileFormatException : InvalidFileFormatException 
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidCgmFileFormatException"/> class.
		/// </summary>
		/// <param name="message">A <see cref="String"/> that describes an error.</param>
        public InvalidCgmFileFormatException(string message) : base(message) { }

        /// <summary>Initializes a new instance of the <see cref="InvalidCgmFileFormatException"/> class.
		/// </summary>
		/// <param name="message">A <see cref="String"/> that describes an error.</param>
		/// <param name="innerException">The inner exception.</param>
        public InvalidCgmFileFormatException(string message, Exception innerException)
            : base(message, innerException) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidCgmFileFormatException"/> class.
        /// </summary>
        /// <remarks>This is an adapter constructor. Allows constructing the exception from other
        /// exceptions.
        /// </remarks>
        /// <param name="innerException">The inner exception.</param>
        public InvalidCgmFileFormatException(Exception innerException) 
            : base(string.Empty, innerException) { }
    }
}
