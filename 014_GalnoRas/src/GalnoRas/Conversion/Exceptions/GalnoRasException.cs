/*
 * Base exception type for library errors, with parameterless and message-only constructors.
 */
using System;


namespace GalnoRas.Conversion.Exceptions
{
    public class GalnoRasException : Exception
    {
        public GalnoRasException() : base()
        {
        }

        public GalnoRasException(string message) : base(message)
        {
        }
    }
}
