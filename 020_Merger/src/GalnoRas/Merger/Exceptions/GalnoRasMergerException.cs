using System;

namespace GalnoRas.Merger.Exceptions
{
    /// <summary>
    /// Represents exception raised by GalnoRas.Merger.
    /// </summary>
    public class GalnoRasMergerException : Exception
    {
        public GalnoRasMergerException(string message)
            : base(message)
        {
        }

        public GalnoRasMergerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public static Exception GetException(Exception exception)
        {
            // An existing GalnoRasMergerException passes through unchanged, so rethrowing never
            // nests it; anything else is wrapped, keeping its message and the original as the
            // inner exception.
            return exception is GalnoRasMergerException ? exception : new GalnoRasMergerException(exception.Message, exception);
        }
    }
}
