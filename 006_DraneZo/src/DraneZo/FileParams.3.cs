/*
 * Reads and writes file metadata entries (Size, CreationDate, ModDate, CheckSum) held in a PDF
 * dictionary. The public constructor builds that dictionary from a file specification's embedded
 * file and rejects a specification without one; the internal constructor wraps a dictionary
 * supplied by the caller. Getters return DateTime.MinValue for an absent date entry and null when
 * the checksum cannot be read. Setters write into the wrapped dictionary under the same keys the
 * getters read.
 */
using System;

namespace DraneZo
{
    /// <summary>
    /// Contains metadata for a file,
    /// including optional fields for the creation and modification dates,
    /// the file size in bytes and a checksum.
    /// </summary>
    public sealed class FileParams
    {
        internal IObjectDictionary dictionary;

        internal FileParams(IObjectDictionary p)
        {
            this.dictionary = p;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="spec">Specification to work with.</param>
        public FileParams(FileSpecification spec)
        {
            // Without an embedded file there is no metadata dictionary to wrap, so construction
            // fails with a plain Exception.
            if (spec.GetEmbeddedFile() == null)
            {
                throw new Exception("File Specification does not contain File");
            }

            this.dictionary = new PdfDictionaryObject((IDocumentNode)spec.GetEmbeddedFile());
        }

        /// <summary>
        /// File size in bytes.
        /// </summary>
        public int Size
        {
            get
            {
                return DoubleComparer.GetInt(this.dictionary, "Size", -1);
            }
        }

        internal void SetSize(int value)
        {
            IntegerValue2 size = PdfObjectFactory.CreateInteger(value);
            this.dictionary.Set("Size", (IDocumentNode2)size);
        }

        /// <summary>
        /// Creation date.
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                // A missing entry yields DateTime.MinValue rather than an exception, so callers
                // should read MinValue as "not set".
                if (this.dictionary.ContainsKey("CreationDate"))
                {
                    return PdfObjectFactory.ToDateObject((ContentObject)this.dictionary.Get("CreationDate")).ToDateTime();
                }

                return DateTime.MinValue;
            }

            set
            {
                // A new date object tied to this dictionary is filled with the value and then
                // stored under CreationDate.
                ContentObject em = new AlternateTextObject((IDocumentNode)this.dictionary);
                PdfObjectFactory.ToDateObject(value, em);
                this.dictionary.Set("CreationDate", (IDocumentNode2)em);
            }
        }

        /// <summary>
        /// Modification date.
        /// </summary>
        public DateTime ModDate
        {
            get
            {
                if (this.dictionary.ContainsKey("ModDate"))
                {
                    return PdfObjectFactory.ToDateObject((ContentObject)this.dictionary.Get("ModDate")).ToDateTime();
                }

                return DateTime.MinValue;
            }

            set
            {
                // Same steps as the CreationDate setter, under the ModDate key.
                ContentObject em = new AlternateTextObject((IDocumentNode)this.dictionary);
                PdfObjectFactory.ToDateObject(value, em);
                this.dictionary.Set("ModDate", (IDocumentNode2)em);
            }
        }

        /// <summary>
        /// A string representing the checksum for the file
        /// </summary>
        public string CheckSum
        {
            get
            {
                string result;
                // Any exception while reading the CheckSum entry or converting it to hex is
                // caught, and the property returns null instead of throwing.
                try
                {
                    result = DoubleComparer.ToHexString(DoubleComparer.GetBytes(this.dictionary, "CheckSum"));
                }
                catch (Exception)
                {
                    result = null;
                }

                return result;
            }
        }
    }
}
