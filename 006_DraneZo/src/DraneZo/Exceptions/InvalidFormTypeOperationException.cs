using System;
namespace DraneZo.Exceptions
{
    /// <summary>
    /// The exception that is thrown when a an attempt is made to perform the Xfa operation
    /// on a form with <see cref="FormType"/> other than <c>Dynamic</c>
    /// </summary>
    public sealed class InvalidFormTypeOperationException : InvalidOperationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidFormTypeOperationException"/> class.
        /// </summary>
        /// <param name="message">A <see cref="String"/> that describes an error.</param>
        public InvalidFormTypeOperationException(string message) : base(message) {}
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidFormTypeOperationException"/> class.
        /// </summary>
        /// <param name="message">A <see cref="String"/> that describes an error.</param>
        /// <param name="innerException">The inner exception.</param>
        public InvalidFormTypeOperationException(string message, Exception innerException) : base(message, innerException) {}
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidFormTypeOperationException"/> class.
        /// </summary>
        /// <remarks>This is an adapter constructor. Allows constructing the exception from other
        /// exceptions.
        /// </remarks>
        /// <param name="innerException">The inner exception.</param>
        public InvalidFormTypeOperationException(Exception innerException) : base(string.Empty, innerException) {}
    }
}
