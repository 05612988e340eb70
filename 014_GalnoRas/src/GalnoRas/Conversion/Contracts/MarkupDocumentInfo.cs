/*
 * Describes a markup source document, keeping only the file type and size handed to DocumentInfo.
 */
using System.IO;
using System.Runtime.Versioning;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class MarkupDocumentInfo : DocumentInfo
    {
        /// <summary>
        /// Internal, so only code inside this assembly can create one.
        /// </summary>
        internal MarkupDocumentInfo(Stream sourceStream, FileType fileType, long fileSize) : base(fileType, fileSize)
        {
            
        }
    }
}
