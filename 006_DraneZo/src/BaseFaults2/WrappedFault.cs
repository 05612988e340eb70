/*
 * Exception that can carry another exception as its cause; it derives straight from
 * System.Exception, so handlers for GenericFault do not catch it.
 */
using System;
using BaseFaults2;

namespace BaseFaults2
{
    internal class WrappedFault : System.Exception
    {
        public WrappedFault()
            : base()
        {
        }

        public WrappedFault(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the original exception as InnerException, so its type and stack trace survive the
        /// wrap.
        /// </summary>
        public WrappedFault(String message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
