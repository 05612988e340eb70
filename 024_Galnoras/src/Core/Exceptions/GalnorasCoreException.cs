/*
 * Exception type that keeps a message together with the exception that caused it.
 */
using System;
using Galnoras.Threading;

namespace Galnoras.Core.Exceptions
{
    public class GalnorasCoreException : Exception
    {
        public GalnorasCoreException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
