namespace Galnoras.Common
{
#region JobDocumentError

    /// <summary>
    /// Job document errors
    /// </summary>
    internal enum JobDocumentError
    {
        /// <summary>
        /// Unexpected is -1 and no member is 0, so a default value names no error.
        /// </summary>
        Unexpected = -1,
        InvalidFormat = 0x0001,
        NotSupported = 0x0002
    }

#endregion
}
