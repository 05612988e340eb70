/*
 * Holds a format and MIME type, passed unchanged to the FileDescriptor base constructor.
 */
using System.Security.Cryptography;

internal sealed class IDecryptOptions : FileDescriptor
{
    /// <summary>
    /// The class constructor
    /// </summary>
    public IDecryptOptions(FileFormat2 imageFormat, string mimeType)
        : base(imageFormat, mimeType)
    { }
}
