/*
 * Pairs a DocumentType with a FileType and Version, either of which may be null.
 */
namespace Galnoras.Common
{
    using System;

    public struct DocumentTypeDetails
    {
        public DocumentType DocumentType;

        public Nullable<FileType> FileType;
        public Nullable<int> Version;
    }
}
