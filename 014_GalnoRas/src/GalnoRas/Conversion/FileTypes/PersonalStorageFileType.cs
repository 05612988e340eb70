/*
 * Defines the personal storage file types as fixed instances, each pairing an extension with its
 * MIME type.
 */
using System;
using System.Runtime.Versioning;

namespace GalnoRas.Conversion.FileTypes
{
    [Serializable]
    public sealed class PersonalStorageFileType : FileType
    {
        /// <summary>
        /// The parameterless constructor passes no extension or MIME type to FileType.
        /// </summary>
        public PersonalStorageFileType()
        {
            
        }

        PersonalStorageFileType(string extension, string mime) : base(extension, mime)
        {

        }

        /// <summary>
        /// Pst and Ost have different MIME types, so they stay distinct types.
        /// </summary>
        public static readonly PersonalStorageFileType Pst = new PersonalStorageFileType("pst", "application/vnd.ms-outlook-pst");
        public static readonly PersonalStorageFileType Ost = new PersonalStorageFileType("ost", "application/vnd.ms-outlook-ost");
    }
}
