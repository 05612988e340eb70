using System;
using System.Runtime.Serialization;

namespace obdera
{
    /// <summary>
    /// Exception that is thrown if a fatal error occurs while loading a C++ module.
    /// </summary>
    [global::System.Serializable]
    internal class ModuleLoadException : Exception
    {
        /// <summary>Text that is prefixed when a ModuleLoadException also has a nested exception.</summary>
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        /// <summary>Initializes a new instance of the ModuleLoadException class.</summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        /// <exception cref="T:System.ArgumentNullException">The info parameter is a null reference (Nothing in Visual Basic).</exception>
        /// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is null or ClassNameLength is zero.</exception>
        protected ModuleLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>Initializes a new instance of the ModuleLoadException class.</summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Inner exception</param>
        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>Initializes a new instance of the ModuleLoadException class.</summary>
        /// <param name="message">Message</param>
        public ModuleLoadException(string message)
            : base(message)
        {
        }
    }
}
