using System;

namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Holds error information.
    /// </summary>
    public class OfxException : ApplicationException
    {
        #region Properties

        /// <summary>
        /// Get exception type.
        /// </summary>
        public OfxExceptionType Code
        {
            get { return _code; }
        }
        #endregion

        #region Fields 

        /// <summary>
        /// Read-only after construction; both constructors set it, so every instance carries a
        /// code.
        /// </summary>
        private OfxExceptionType _code;
        #endregion

        #region Ctors

        /// <summary>
        /// Create a new OFXException with code.
        /// </summary>
        /// <param name="code">The exception code.</param>
        internal OfxException(OfxExceptionType code, string message)
            : base(message)
        {
            _code = code;
        }

        /// <summary>
        /// Creates a new OfxException with code and inner exception.
        /// </summary>
        /// <param name="code">The exception code.</param>
        /// <param name="inner">Innet exception.</param>
        internal OfxException(OfxExceptionType code, string message, Exception inner)
            : base(message, inner)
        {
            // The inner exception is kept alongside the code so the original failure stays
            // reachable.
            _code = code;
        }
        #endregion //Ctors
    }
}
