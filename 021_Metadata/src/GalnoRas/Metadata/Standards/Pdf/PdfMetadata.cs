using System;
using Aspose.Cells;

namespace GalnoRas.Metadata.Standards.Pdf
{
    /// <summary>
    /// Represents the PDF document metadata
    /// </summary>
    public sealed class PdfMetadata : DocumentMetadata<PdfMetadataProperty>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the author.
        /// </summary>
        /// <value>
        /// The author.
        /// </value>
        public string Author
        {
            get
            {
                return (this[PdfMetadataProperty.Author]).ToString();
            }
            set
            {
                this[PdfMetadataProperty.Author] = value;
            }
        }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>
        /// The created date.
        /// </value>
        public DateTime CreatedDate
        {
            get
            {
                DateTime? f = (this[PdfMetadataProperty.CreatedDate]).ToDateTime();
                // When the conversion yields null the getter returns DateTime.MinValue, which
                // looks the same as a stored minimum date.
                return f ?? DateTime.MinValue;
            }
            set
            {
                this[PdfMetadataProperty.CreatedDate] = value;
            }
        }

        /// <summary>
        /// The creation time is read through a StandardPropertyKeys key rather than a
        /// PdfMetadataProperty key, and only internal code can reach it. When the conversion yields
        /// null it returns TimeSpan.MinValue, which is a negative span.
        /// </summary>
        internal TimeSpan GetCreatedTime()
        {
            TimeSpan? f = (this[StandardPropertyKeys.CreatedTime]).ToTimeSpan();
            return f ?? TimeSpan.MinValue;
        }

        internal void SetCreatedTime(TimeSpan value)
        {
            this[StandardPropertyKeys.CreatedTime] = value;
        }
        /// <summary>
        /// Gets the creator.
        /// </summary>
        /// <value>
        /// The creator.
        /// </value>
        public string Creator
        {
            get
            {
                return (this[PdfMetadataProperty.Creator]).ToString();
            }
        }

        /// <summary>
        /// Gets or sets the keywords.
        /// </summary>
        /// <value>
        /// The keywords.
        /// </value>
        public string Keywords
        {
            get
            {
                return (this[PdfMetadataProperty.Keywords]).ToString();
            }
            set
            {
                this[PdfMetadataProperty.Keywords] = value;
            }
        }

        /// <summary>
        /// Gets the modified date.
        /// </summary>
        /// <value>
        /// The modified date.
        /// </value>
        public DateTime ModifiedDate
        {
            get
            {
                DateTime? f = (this[PdfMetadataProperty.ModifiedDate]).ToDateTime();
                return f ?? DateTime.MinValue;
            }
            set
            {
                this[PdfMetadataProperty.ModifiedDate] = value;
            }
        }

        internal TimeSpan GetModifiedTime()
        {
            // The modification time follows the same rule as the creation time: it uses a
            // StandardPropertyKeys key and falls back to the negative TimeSpan.MinValue when the
            // conversion yields null.
            TimeSpan? f = (this[StandardPropertyKeys.ModifiedTime]).ToTimeSpan();
            return f ?? TimeSpan.MinValue;
        }

        internal void SetModifiedTime(TimeSpan value)
        {
            this[StandardPropertyKeys.ModifiedTime] = value;
        }
        /// <summary>
        /// Gets the producer.
        /// </summary>
        /// <value>
        /// The producer.
        /// </value>
        public string Producer
        {
            get
            {
                return (this[PdfMetadataProperty.Producer]).ToString();
            }
        }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        /// <value>
        /// The subject.
        /// </value>
        public string Subject
        {
            get
            {
                return (this[PdfMetadataProperty.Subject]).ToString();
            }
            set
            {
                this[PdfMetadataProperty.Subject] = value;
            }
        }
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title
        {
            get
            {
                return (this[PdfMetadataProperty.Title]).ToString();
            }
            set
            {
                this[PdfMetadataProperty.Title] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [trapped flag].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [trapped flag]; otherwise, <c>false</c>.
        /// </value>
        public bool TrappedFlag
        {
            get
            {
                bool? f = (this[PdfMetadataProperty.Trapped]).ToBool();
                // A null conversion reads as false, so an absent flag and an explicit false look
                // the same to callers.
                return f ?? false;
            }
            set
            {
                this[PdfMetadataProperty.Trapped] = value;
            }
        }

        /// <summary>
        /// The version lives in this field rather than in the property store, so indexer writes and
        /// custom entries never change it. Only UpdateVersion, through SetVersion, assigns it.
        /// </summary>
        string version;
        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version
        {
            get { return this.version; }
        }

        void SetVersion(string value)
        {
            this.version = value;
        }
        #endregion



        #region Methods

        /// <summary>
        /// Adds string datatype meta-property, which is custom document metadata property. Datatype is: <see cref="System.String"/>.
        /// </summary>
        /// <param name="key">The key of meta-property.</param>
        /// <param name="value">The value of meta-property.</param>
        /// <exception cref="ArgumentNullException">
        /// key can not be null or empty string
        /// or
        /// value can not be null
        /// </exception>
        public void Add(string key, string value)
        {
            // Custom string entries go through the same indexer as the typed properties, so
            // whatever key and value checks the indexer applies also cover them.
            this[key] = value;
        }
        /// <summary>
        /// Determines whether the key is built-in meta-property key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns><c>true</c> if built-in meta-property; otherwise <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException">key;Key can not be null or empty string </exception>
        public override bool IsBuiltIn(string key)
        {
            // Null and empty keys both throw ArgumentNullException here, as in IsReadOnly.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }
            else
            {
                return PdfMetadataProperty.IsBuiltIn(key);
            }
        }


        /// <summary>
        /// Determines whether meta-property with key is read-only.
        /// </summary>
        /// <param name="key">The key of meta-property.</param>
        /// <returns><c>true</c> if property is read-only; otherwise <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException">key</exception>
        public override bool IsReadOnly(string key)
        {
            // An empty key throws ArgumentNullException just like a null key, so callers cannot
            // pass an empty string and expect false.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }
            else
            {
                if (PdfMetadataProperty.IsBuiltIn(key)
                    && PdfMetadataProperty.IsReadOnly(key))
                {
                    return true;
                }
            }
            // Only a key that PdfMetadataProperty reports as both built-in and read-only counts as
            // read-only. Custom keys and writable built-in keys always return false.
            return false;
        }

        internal void UpdateVersion(string value)
        {
            SetVersion(value);
        }
        #endregion
    }
}
