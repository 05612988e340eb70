namespace DraneZo.Exceptions
{
    using System;

    /// <summary>
    /// Sealed, so it cannot be subclassed. The constructor taking only an inner exception gives an
    /// empty message, so the cause is carried by InnerException.
    /// </summary>
    public sealed class FontNotFoundException : ApplicationException
    {
        /// <summary>
        /// Creates class instance.
        /// </summary>
        /// <param name="message">Exception message.</param>
        public FontNotFoundException( string message )
            : base( message )
        { }

        /// <summary>
        /// Creates class instance.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="innerException">Inner exception.</param>
        public FontNotFoundException( string message, Exception innerException )
            : base( message, innerException )
        { }

        /// <summary>
        /// Creates class instance.
        /// </summary>
        /// <param name="innerException">Inner exception.</param>
        public FontNotFoundException( Exception innerException )
            : this( string.Empty, innerException )
        { }
    }
}
