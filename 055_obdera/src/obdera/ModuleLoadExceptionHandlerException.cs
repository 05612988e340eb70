using System;
using System.Runtime.Serialization;
using System.Security;

namespace obdera
{
    /// <summary>
    /// Used by the the global exception handler when an exception is thrown while trying to handle
    /// the primary exception that caused the global exception handler to be invoked.
    /// </summary>
    /// <remarks>
    /// This exception derives from <see cref="ModuleLoadException"/> instead of
    /// <see cref="System.Exception"/> in order to ensure that normal exception handling code doesn't
    /// accidentally catch it and ignore it.  By deriving from <see cref="ModuleLoadException"/> any
    /// such exception handling code will simply pass it up the stack to the global exception handler
    /// where it will stop the module from loading and prevent the problem from causing data
    /// corruption.
    /// </remarks>
    [global::System.Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// A second failure that happened while the first was being handled. It is kept alongside
        /// InnerException, which holds the primary one.
        /// </summary>
        private Exception nestedException;

        /// <summary>
        /// Initializes a new instance of the ModuleLoadExceptionHandlerException class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        /// <exception cref="T:System.ArgumentNullException">The info parameter is a null reference (Nothing in Visual Basic).</exception>
        /// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is null or ClassNameLength is zero.</exception>
        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key must match the one written in GetObjectData, or deserialization throws.
            this.NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
        }

        /// <summary>Initializes a new instance of the ModuleLoadExceptionHandlerException class.</summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Inner exception</param>
        /// <param name="nestedException">Nested exception</param>
        public ModuleLoadExceptionHandlerException(String message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            this.NestedException = nestedException;
        }

        /// <summary>
        /// Gets or sets the NestedException.
        /// </summary>
        /// <value>The NestedException.</value>
        public Exception NestedException
        {
            get
            {
                return nestedException;
            }
            set
            {
                nestedException = value;
            }
        }

        /// <summary>
        /// The placeholders are, in order, the type, the message, the primary exception and the
        /// nested exception. Sections that are missing appear as empty text.
        /// </summary>
        private const string formatString = "\n{0}: {1}\n"
            + "--- Start of primary exception ---\n{2}\n"
            + "--- End of primary exception ---\n\n"
            + "--- Start of nested exception ---\n{3}\n"
            + "--- End of nested exception ---\n";

        /// <summary>When overridden in a derived class, returns a string representation of the current <see cref="T:System.Exception"></see>.</summary>
        /// <returns>A string representation of the current <see cref="T:System.Exception"></see>.</returns>
        public override string ToString()
        {
            string responseText;
            string nestedExceptionText;

            if (this.InnerException != null)
                responseText = this.InnerException.ToString();
            else
                responseText = string.Empty;

            if (this.NestedException != null)
                nestedExceptionText = this.NestedException.ToString();
            else
                nestedExceptionText = string.Empty;

            return String.Format(formatString, this.GetType(), (Message != null) ? Message : string.Empty, responseText, nestedExceptionText);
        }

        /// <summary>Sets the SerializationInfo object with information about the exception.</summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        /// <exception cref="T:System.ArgumentNullException">The info parameter is a null reference (Nothing in Visual Basic).</exception>
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info,context);
            // Stored under the same key the serialization constructor reads, so the nested
            // exception survives a round trip.
            info.AddValue("NestedException", this.NestedException, typeof(Exception));
        }
    }
}
