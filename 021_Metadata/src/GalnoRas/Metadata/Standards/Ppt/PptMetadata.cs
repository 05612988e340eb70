using System;
using System.Collections.Generic;
using Aspose.Slides;

namespace GalnoRas.Metadata.Standards.Ppt
{
    /// <summary>
    /// Represents the POWERPOINT document metadata
    /// </summary>
    public sealed class PptMetadata : DocumentMetadata<PptMetadataProperty>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the application template.
        /// </summary>
        /// <value>
        /// The application template.
        /// </value>
        public string ApplicationTemplate
        {
            get
            {
                return (this[PptMetadataProperty.ApplicationTemplate]).ToString();
            }
            set
            {
                this[PptMetadataProperty.ApplicationTemplate] = value;
            }
        }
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
                return (this[PptMetadataProperty.Author]).ToString();
            }
            set
            {
                this[PptMetadataProperty.Author] = value;
            }
        }
        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        public string Category
        {
            get
            {
                return (this[PptMetadataProperty.Category]).ToString();
            }
            set
            {
                this[PptMetadataProperty.Category] = value;
            }
        }
        /// <summary>
        /// Gets or sets the comments.
        /// </summary>
        /// <value>
        /// The comments.
        /// </value>
        public string Comments
        {
            get
            {
                return (this[PptMetadataProperty.Comments]).ToString();
            }
            set
            {
                this[PptMetadataProperty.Comments] = value;
            }
        }
        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>
        /// The company.
        /// </value>
        public string Company
        {
            get
            {
                return (this[PptMetadataProperty.Company]).ToString();
            }
            set
            {
                this[PptMetadataProperty.Company] = value;
            }
        }
        /// <summary>
        /// Gets the type of the content status.
        /// </summary>
        /// <value>
        /// The type of the content status.
        /// </value>
        public string ContentStatus
        {
            get
            {
                return (this[PptMetadataProperty.ContentStatus]).ToString();
            }
        }
        /// <summary>
        /// Gets the type of the content.
        /// </summary>
        /// <value>
        /// The type of the content.
        /// </value>
        public string ContentType
        {
            get
            {
                return (this[PptMetadataProperty.ContentType]).ToString();
            }
        }
        /// <summary>
        /// Gets the created time.
        /// </summary>
        /// <value>
        /// The created time.
        /// </value>
        public DateTime CreatedTime
        {
            get
            {
                DateTime? f = (this[PptMetadataProperty.CreatedTime]).ToDateTime();
                // When the conversion yields null the getter returns DateTime.MinValue. Here the
                // creation time is a full DateTime, unlike the separate TimeSpan kept for PDF
                // metadata.
                return f ?? DateTime.MinValue;
            }
        }

        internal string GetLastModifiedBy()
        {
            // The last-modified-by value uses a StandardPropertyKeys key and is reachable only
            // internally. It is separate from the public LastSavedBy property, which reads a
            // PptMetadataProperty key.
            return (this[StandardPropertyKeys.LastModifiedBy]).ToString();
        }

        internal void SetLastModifiedBy(string value)
        {
            this[StandardPropertyKeys.LastModifiedBy] = value;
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
                return (this[PptMetadataProperty.Keywords]).ToString();
            }
            set
            {
                this[PptMetadataProperty.Keywords] = value;
            }
        }
        /// <summary>
        /// Gets the last printed date.
        /// </summary>
        /// <value>
        /// The last printed date.
        /// </value>
        public DateTime LastPrintedDate
        {
            get
            {
                DateTime? f = (this[PptMetadataProperty.LastPrintedDate]).ToDateTime();
                // A last printed date that converts to null reads as DateTime.MinValue.
                return f ?? DateTime.MinValue;
            }
        }
        /// <summary>
        /// Gets the last saved by.
        /// </summary>
        /// <value>
        /// The last saved by.
        /// </value>
        public string LastSavedBy
        {
            get
            {
                return (this[PptMetadataProperty.LastSavedBy]).ToString();
            }
        }
        /// <summary>
        /// Gets or sets the manager.
        /// </summary>
        /// <value>
        /// The manager.
        /// </value>
        public string Manager
        {
            get
            {
                return (this[PptMetadataProperty.Manager]).ToString();
            }
            set
            {
                this[PptMetadataProperty.Manager] = value;
            }
        }
        /// <summary>
        /// Gets the name of the application.
        /// </summary>
        /// <value>
        /// The name of the application.
        /// </value>
        public string NameOfApplication
        {
            get
            {
                return (this[PptMetadataProperty.NameOfApplication]).ToString();
            }
        }

        internal string GetPresentationFormat()
        {
            // The presentation format is kept under a StandardPropertyKeys key and is reachable
            // only through these internal accessors.
            return (this[StandardPropertyKeys.PresentationFormat]).ToString();
        }

        internal void SetPresentationFormat(string value)
        {
            this[StandardPropertyKeys.PresentationFormat] = value;
        }
        /// <summary>
        /// Gets the revision number.
        /// </summary>
        /// <value>
        /// The revision number.
        /// </value>
        public int RevisionNumber
        {
            get
            {
                int? f = (this[PptMetadataProperty.RevisionNumber]).ToInt();
                // A null conversion yields 0, so a missing revision and a stored revision of zero
                // read alike.
                return f ?? 0;
            }
        }

        internal bool IsSharedDocument()
        {
            // A null conversion reads as false, so a missing shared flag and an explicit false
            // look the same.
            bool? f = (this[StandardPropertyKeys.IsSharedDocument]).ToBool();
            return f ?? false;
        }

        internal void SetIsSharedDocument(bool value)
        {
            this[StandardPropertyKeys.IsSharedDocument] = value;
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
                return (this[PptMetadataProperty.Subject]).ToString();
            }
            set
            {
                this[PptMetadataProperty.Subject] = value;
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
                return (this[PptMetadataProperty.Title]).ToString();
            }
            set
            {
                this[PptMetadataProperty.Title] = value;
            }
        }
        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version
        {
            get
            {
                // The version is read from the property store here, whereas PdfMetadata keeps its
                // version in a field outside the store.
                return (this[PptMetadataProperty.Version]).ToString();
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Removes meta-property.
        /// </summary>
        /// <param name="key">The key of meta-property.</param>
        /// <returns></returns>
        public override bool Remove(string key)
        {
            // IsReadOnly throws ArgumentNullException for a null or empty key, so Remove throws in
            // that case instead of returning false. A read-only built-in key returns false and
            // stays in place without reaching the base.
            if (IsReadOnly(key))
            {
                return false;
            }
            else
            {
                return base.Remove(key);
            }
        }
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
            // Custom string entries go through the same indexer as the typed setters, so any key
            // and value checks there apply to them as well.
            this[key] = value;
        }
        /// <summary>
        /// Adds boolean datatype meta-property, which is custom document metadata property. Datatype is: <see cref="System.Boolean"/>.
        /// </summary>
        /// <param name="key">The key of meta-property.</param>
        /// <param name="value">The value of meta-property.</param>
        /// <exception cref="ArgumentNullException">
        /// key can not be null or empty string
        /// or
        /// value can not be null
        /// </exception>
        public void Add(string key, bool value)
        {
            this[key] = value;
        }

        /// <summary>
        /// Adds DateTime datatype meta-property, which is custom document metadata property. Datatype is: <see cref="System.DateTime"/>.
        /// </summary>
        /// <param name="key">The key of meta-property.</param>
        /// <param name="value">The value of meta-property.</param>
        /// <exception cref="ArgumentNullException">
        /// key can not be null or empty string
        /// or
        /// value can not be null
        /// </exception>
        public void Add(string key, DateTime value)
        {
            this[key] = value;
        }

        /// <summary>
        /// The TimeSpan, double and float overloads are internal. Public callers can add only
        /// string, bool, DateTime and int custom entries.
        /// </summary>
        internal void Add(string key, TimeSpan value)
        {
            this[key] = value;
        }

        /// <summary>
        /// Adds integer datatype meta-property, which is custom document metadata property. Datatype is: <see cref="System.Int32"/>.
        /// </summary>
        /// <param name="key">The key of meta-property.</param>
        /// <param name="value">The value of meta-property.</param>
        /// <exception cref="ArgumentNullException">
        /// key can not be null or empty string
        /// or
        /// value can not be null
        /// </exception>
        public void Add(string key, int value)
        {
            this[key] = value;
        }

        internal void Add(string key, double value)
        {
            this[key] = value;
        }
        /// <summary>
        /// Like the double overload, this writes through the indexer unchanged. The float overload
        /// is picked only when the argument's static type is float.
        /// </summary>
        internal void Add(string key, float value)
        {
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
            // Null and empty keys both throw ArgumentNullException rather than returning false.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }
            else
            {
                return PptMetadataProperty.IsBuiltIn(key);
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
            // An empty key is rejected with ArgumentNullException just like a null key.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }
            else
            {
                // Both conditions must hold. Custom keys and writable built-in keys therefore give
                // false, and only keys that PptMetadataProperty marks as both built-in and
                // read-only give true.
                if (PptMetadataProperty.IsBuiltIn(key)
                    && PptMetadataProperty.IsReadOnly(key))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A write to a read-only built-in key returns before the base call. The stored value stays
        /// as it was and no exception is raised, so the caller gets no signal that the write was
        /// dropped. Writable built-in keys and custom keys pass through to the base.
        /// </summary>
        internal override void SetValue(string key, object value)
        {
            if (IsReadOnly(key))
            {
                return;
            }
            base.SetValue(key, value);
        }
        #endregion
    }
}
