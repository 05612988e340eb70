using System;

namespace Galtarix.PRINOLOR.ImportConnector.Messages.Locking
{
    /// <summary>
    /// Exception for the cases where the lock file could not be read or holds an invalid status.
    /// </summary>
    internal class KfxInvalidEntityStatusException : System.InvalidOperationException
    {
        /// <summary>
        /// Raised when a lock file cannot be read or its content is unusable; callers respond by
        /// marking the file invalid.
        /// </summary>
        public KfxInvalidEntityStatusException(string message) : base(message)
        {
        }
    }
}
