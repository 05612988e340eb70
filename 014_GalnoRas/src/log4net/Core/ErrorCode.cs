namespace log4net.Core
{
    #region ErrorCode

    /// <summary>
    /// Defines the error codes used by log4net components to report errors.
    /// </summary>
    internal enum ErrorCode
    {
        /// <summary>
        /// Error code generic failure
        /// </summary>
        GenericFailure,

        /// <summary>
        /// Error code for a failure when writing to a file
        /// </summary>
        WriteFailure,

        /// <summary>
        /// Error code for a failure when flushing a file
        /// </summary>
        FlushFailure,

        /// <summary>
        /// Error code for a failure when closing a file or network appender
        /// </summary>
        CloseFailure,

        /// <summary>
        /// Error code for a failure when opening a file
        /// </summary>
        FileOpenFailure,

        /// <summary>
        /// Error code for when we have a bad layout
        /// </summary>
        MissingLayout,

        /// <summary>
        /// Error parsing the target address URI
        /// </summary>
        AddressParseFailure
    }

    #endregion // ErrorCode
}
