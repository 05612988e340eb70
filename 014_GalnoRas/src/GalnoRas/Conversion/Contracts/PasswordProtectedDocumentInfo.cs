using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Class PasswordProtectedDocumentInfo.
    /// </summary>
    /// <seealso cref="DocumentInfo" />
    public class PasswordProtectedDocumentInfo : DocumentInfo
    {
        /// <summary>
        /// The is password protected
        /// </summary>
        private readonly bool _isPasswordProtected = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="PasswordProtectedDocumentInfo" /> class.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="size">The size.</param>
        internal PasswordProtectedDocumentInfo(FileType format, long size) : base(format, size)
        {
        }

        /// <summary>
        /// Gets a value indicating whether this instance is password protected.
        /// </summary>
        /// <value><c>true</c> if this instance is password protected; otherwise, <c>false</c>.</value>
        public bool IsPasswordProtected
        {
            // Always true; this type only stands for documents that could not be opened without a
            // password.
            get => _isPasswordProtected;
        }
    }
}
