namespace Aspose.Finance.Xbrl
{
    using System;

    /// <summary>
    /// Exception that is thrown during XBRL loading, parsing and saving.
    /// </summary>
    public class XbrlException : ApplicationException
    {
        /// <summary>
        /// The category is set at construction and is read-only afterwards.
        /// </summary>
        private XbrlExceptionType code;

        internal XbrlException(XbrlExceptionType code, string message)
            : base(message)
        {
            this.code = code;
        }

        /// <summary>
        /// Keeps the underlying exception as InnerException.
        /// </summary>
        internal XbrlException(XbrlExceptionType code, string message, Exception ex)
            : base(message, ex)
        {
            this.code = code;
        }

        /// <summary>
        /// Exception code (enumeration) to further identify the exception.
        /// </summary>
        public XbrlExceptionType Code
        {
            get { return code; }
        }
    }
}
