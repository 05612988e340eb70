/*
 * Base class for document formats whose metadata is a DocumentMetadata: subclasses supply
 * GetDocumentProperties and SetDocumentProperties, and this class caches the read result until
 * documentChanged is set. Writing back happens in two ways. LoadDocumentProperties takes the entry
 * of matching type from a Metadata array. SaveDocumentProperties writes the cached metadata, but
 * only when it reports IsUpdated. GetMetadataType maps the format's DocumentType to the
 * MetadataType used for that matching.
 */
using System;
using System.Reflection;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Interfaces;
using GalnoRas.Metadata.MetadataProperties;
using GalnoRas.Metadata.Standards;
using GalnoRas.Metadata.Standards.Doc;
using GalnoRas.Metadata.Standards.Pdf;

namespace GalnoRas.Metadata.Formats.Document
{
    public abstract class DocumentFormat<T, TK> : FormatBase, IDocumentFormat
        where T : DocumentMetadata<TK>
        where TK : MetadataProperty, new()
    {
        /// <summary>
        /// A static field of a generic class, so each closed DocumentFormat type has its own copy;
        /// subclasses use it to cap how many properties are read.
        /// </summary>
        internal static int MaxMetadataProperties = 5;
        internal bool documentChanged;
        internal T metadata;

        /// <summary>
        /// Runs once per closed generic type before its first use, registering the encoding
        /// provider.
        /// </summary>
        static DocumentFormat()
        {
            {
                EncodingProvider.GetInstance().Register();
            }
        }

        internal abstract T GetDocumentProperties();

        internal abstract bool SetDocumentProperties(T value);

        public virtual T DocumentProperties
        {
            get
            {
                // The cache is rebuilt when it is empty or after a save has set documentChanged,
                // and the flag is cleared afterwards.
                if (this.metadata == null || this.documentChanged == true)
                {
                    this.metadata = GetDocumentProperties();
                    this.documentChanged = false;
                }
                return this.metadata;
            }
        }

        /// <summary>Common Receiver</summary>
        internal override void LoadDocumentProperties(Metadata[] receiver)
        {
            if (receiver == null)
                throw new ArgumentNullException("receiver");
            MetadataType type = this.GetMetadataType();
            Metadata additionalMetadata = Metadata.GetByType(receiver, type);
            if (additionalMetadata != null)
            {
                // The matching entry is cast straight to T, which throws InvalidCastException if
                // it is another subtype; when no entry matches, nothing is written.
                T value = (T)(object)additionalMetadata;
                this.SetDocumentProperties(value);
            }
        }

        internal override void SaveDocumentProperties()
        {
            // Unchanged metadata is not written back.
            if (this.metadata != null && this.metadata.IsUpdated() == true)
                this.SetDocumentProperties(this.metadata);
        }

        internal MetadataType GetMetadataType()
        {
            switch (this.Type)
            {
                case DocumentType.Xls:
                    return MetadataType.Xls;
                case DocumentType.Pdf:
                    return MetadataType.PDF;
                case DocumentType.Ppt:
                    return MetadataType.Ppt;
                case DocumentType.Doc:
                    return MetadataType.Doc;
            }
            // Document types other than these four throw.
            throw new Exception("Unknown DocumentType");
        }

        public MetadataPropertyCollection ExtractDocumentProperties()
        {
            // Bypasses the DocumentProperties cache and reads the document again.
            T metadata = GetDocumentProperties();
            return metadata.GetProperties();
        }
    }
}
