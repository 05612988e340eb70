using System;

namespace DraneZo
{
    /// <summary>
    /// described main attribute of file - size, creation and modification date, checksum
    /// </summary>
    public sealed class FileParams
    {
        internal INamedValueMap parameters;

        /// <summary>
        /// Wraps the given dictionary by reference, so the setters below write into it directly.
        /// </summary>
        internal FileParams(INamedValueMap dict)
        {
            parameters = dict;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="spec">file specification</param>
        public FileParams(FileSpecification spec)
        {
            // Throws a plain Exception when the specification has no stream. Otherwise the
            // parameters are read from and written to that stream's dictionary.
            if (spec.GetStream() == null)
                throw new Exception("File doesn't specified");
            parameters = new DictionaryNode((DocumentContext)spec.GetStream());
        }

        /// <summary>
        /// Gets the size in bytes of the uncompressed data in the stream with the file data, however it can be not same as actual size of the file.
        /// </summary>
        public int Size
        {
            // -1 is the fallback used when no readable Size entry exists, so it means unknown, not
            // empty.
            get { return CommonHelpers.GetIntEntry(this.parameters, "Size", -1); }
        }

        /// <summary>
        /// Sets the size in bytes of the uncompressed data in the stream with the file data, however it can be not same as actual size of the file.
        /// </summary>
        /// <param name="size">size in bytes</param>
        internal void SetSize(int size)
        {
            // Written under the same Size key that the getter reads.
            INumericValue prim = PdfObjectFactory.CreateNumber(size);
            parameters.AddChild("Size", (IStreamObject)prim);
        }

        /// <summary>
        /// Gets the file creation date
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                // A missing entry reads as DateTime.MinValue, so that value means no date is
                // stored.
                if (parameters.ContainsKey("CreationDate"))
                    return PdfObjectFactory.CreateStringTimestamp((ITextCursor)parameters.GetChild("CreationDate")).GetText();
                return DateTime.MinValue;
            }
            set
            {
                // The value is encoded as a timestamp string and stored under the key the getter
                // reads.
                ITextCursor date = new EncodedText2((DocumentContext)parameters);
                PdfObjectFactory.WriteTimestamp(value, date);
                parameters.AddChild("CreationDate", (IStreamObject)date);
            }
        }

        /// <summary>
        /// Gets or sets the file modification date
        /// </summary>
        public DateTime ModDate
        {
            get
            {
                // A missing entry reads as DateTime.MinValue, so that value means no date is
                // stored.
                if (parameters.ContainsKey("ModDate"))
                    return PdfObjectFactory.CreateStringTimestamp((ITextCursor)parameters.GetChild("ModDate")).GetText();
                return DateTime.MinValue;
            }
            set
            {
                ITextCursor date = new EncodedText2((DocumentContext)parameters);
                PdfObjectFactory.WriteTimestamp(value, date);
                parameters.AddChild("ModDate", (IStreamObject)date);
            }
        }

        /// <summary>
        /// Gets the check sum - 128 bits of MD5 digest of the file
        /// </summary>
        public string CheckSum
        {
            get
            {
                // Any exception while reading or converting the entry yields null. Null therefore
                // covers an unreadable checksum as well as a missing one.
                try
                {
                    return CommonHelpers.ToUnicodeCodes(CommonHelpers.GetStringEntry(this.parameters, "CheckSum"));
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
    }
}
