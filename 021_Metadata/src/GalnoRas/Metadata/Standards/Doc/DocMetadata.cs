using System;
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Metadata.MetadataProperties;

namespace GalnoRas.Metadata.Standards.Doc
{
    /// <summary>
    /// Holds metadata from MS Word 2003 files,
    /// each entry is parsed in a strongly-typed member name e.g. <see cref="DocMetadata.Author"/>.
    /// </summary>
    public sealed class DocMetadata : DocumentMetadata<DocMetadataProperty>
    {
        private DocComment[] _docComments;
        /// <summary>
        /// Initializes a new instance of the <see cref="DocMetadata"/> class.
        /// </summary>
        public DocMetadata()
            : base(MetadataType.Doc)
        {
            // Starts as an empty array so DocumentComments never returns null before comments are
            // loaded.
            _docComments = new DocComment[0];
        }

        /// <summary>
        /// Gets the Author of the metadata set.
        /// </summary>
        public string Author
        {
            get { return GetProperty(DocMetadataProperty.Author).ToString(); }
            // The setter goes through the overridden SetValue, so a write to a read-only key is
            // dropped silently.
            set { SetValue(DocMetadataProperty.Author, value); }
        }

        /// <summary>
        /// Gets the number of bytes in the document.
        /// </summary>
        public int? BytesInDocument
        {
            get { return GetProperty(DocMetadataProperty.BytesInDocument).ToInt(); }
        }

        /// <summary>
        /// Gets the category of the document.
        /// </summary>
        public string Category
        {
            get { return GetProperty(DocMetadataProperty.Category).ToString(); }
            set { SetValue(DocMetadataProperty.Category, value); }
        }

        /// <summary>
        /// Gets the Comments of the metadata set.
        /// </summary>
        public string Comments
        {
            get { return GetProperty(DocMetadataProperty.Comments).ToString(); }
            set { SetValue(DocMetadataProperty.Comments, value); }
        }

        /// <summary>
        /// Gets the Company of the metadata set.
        /// </summary>
        public string Company
        {
            get { return GetProperty(DocMetadataProperty.Company).ToString(); }
            set { SetValue(DocMetadataProperty.Company, value); }
        }

        /// <summary>
        /// Gets or sets the content status.
        /// </summary>
        public string ContentStatus
        {
            get { return GetProperty(DocMetadataProperty.ContentStatus).ToString(); }
            set { SetValue(DocMetadataProperty.ContentStatus, value); }
        }

        /// <summary>
        /// Gets the content type.
        /// </summary>
        public string ContentType
        {
            get { return GetProperty(DocMetadataProperty.ContentType).ToString(); }
        }

        /// <summary>
        /// Gets the document comments.
        /// </summary>
        public DocComment[] DocumentComments
        {
            // Returns the array held by this instance, not a copy. Changing its elements changes
            // this metadata's comments.
            get { return _docComments;  }
        }

        /// <summary>
        /// Gets the created time.
        /// </summary>
        public DateTime CreatedTime
        {
            get
            {
                // A missing or non-date value is reported as DateTime.MinValue. Callers test for
                // MinValue to detect absence.
                return GetProperty(DocMetadataProperty.CreatedTime).ToDateTime() ?? DateTime.MinValue;
            }
        }

        /// <summary>
        /// Gets or sets the hyperlink base.
        /// </summary>
        public string HyperlinkBase
        {
            get { return GetProperty(DocMetadataProperty.HyperlinkBase).ToString(); }
            set { SetValue(DocMetadataProperty.HyperlinkBase, value); }
        }

        /// <summary>
        /// Gets or sets the keywords.
        /// </summary>
        public string Keywords
        {
            get { return GetProperty(DocMetadataProperty.Keywords).ToString(); }
            set { SetValue(DocMetadataProperty.Keywords, value); }
        }

        /// <summary>
        /// Gets the last printed date.
        /// </summary>
        public DateTime LastPrintedDate
        {
            get
            {
                return GetProperty(DocMetadataProperty.LastPrintedDate).ToDateTime() ?? DateTime.MinValue;
            }
        }
        /// <summary>
        /// Gets the last saved by.
        /// </summary>
        public string LastSavedBy
        {
            get
            {
                return GetProperty(DocMetadataProperty.LastSavedBy).ToString();
            }
        }

        /// <summary>
        /// Gets or sets the manager.
        /// </summary>
        public string Manager
        {
            get { return GetProperty(DocMetadataProperty.Manager).ToString(); }
            set { SetValue(DocMetadataProperty.Manager, value); }
        }

        /// <summary>
        /// Gets the name of the application.
        /// </summary>
        public string NameOfApplication
        {
            get
            {
                return GetProperty(DocMetadataProperty.NameOfApplication).ToString();
            }
        }

        /// <summary>
        /// Gets the revision number.
        /// </summary>
        public int RevisionNumber
        {
            get
            {
                // A missing or non-integer revision is reported as 0. RevNumberPropVal below keeps
                // the null so callers can tell absence apart from zero.
                return GetProperty(DocMetadataProperty.RevisionNumber).ToInt() ?? 0;
            }
        }

        /// <summary>
        /// Nullable form of RevisionNumber, for internal callers that must know whether the
        /// property is present.
        /// </summary>
        internal int? RevNumberPropVal()
        {
            return GetProperty(DocMetadataProperty.RevisionNumber).ToInt();
        }
        
        /// <summary>
        /// Nullable form of the total editing time. No public property exposes this value.
        /// </summary>
        internal int? TotalEditingTimePropVal()
        {
            return GetProperty(DocMetadataProperty.TotalEditingTime).ToInt();
        }

        /// <summary>
        /// Gets or sets the Title of the metadata set.
        /// </summary>
        public string Title
        {
            get { return GetProperty(DocMetadataProperty.Title).ToString(); }
            set { SetValue(DocMetadataProperty.Title, value); }
        }

        /// <summary>
        /// Removes property by <paramref name="key" />.
        /// </summary>
        /// <param name="key">The property key.</param>
        /// <returns>
        ///   <c>true</c> if property has been removed; otherwise, <c>false</c>.
        /// </returns>
        public override bool Remove(string key)
        {
            // A read-only key is refused with false, and base.Remove is not called.
            if (IsReadOnly(key))
            {
                return false;
            }

            return base.Remove(key);
        }

        /// <summary>
        /// Adds the specified <paramref name="key"/> with <paramref name="value"/> .
        /// </summary>
        /// <param name="key">The property key.</param>
        /// <param name="value">The property value.</param>
        public void Add(string key, string value)
        {
            // The cast to object selects the base object overload. Without it, this call would
            // bind to this same method and recurse forever.
            Add(key, (object) value);
        }

        /// <summary>
        /// Adds the specified <paramref name="key"/> with <paramref name="value"/> .
        /// </summary>
        /// <param name="key">The property key.</param>
        /// <param name="value">The property value.</param>
        public void Add(string key, bool value)
        {
            Add(key, (object)value);
        }

        /// <summary>
        /// Adds the specified <paramref name="key"/> with <paramref name="value"/> .
        /// </summary>
        /// <param name="key">The property key.</param>
        /// <param name="value">The property value.</param>
        public void Add(string key, DateTime value)
        {
            Add(key, (object)value);
        }

        /// <summary>
        /// Adds the specified <paramref name="key"/> with <paramref name="value"/> .
        /// </summary>
        /// <param name="key">The property key.</param>
        /// <param name="value">The property value.</param>
        public void Add(string key, int value)
        {
            Add(key, (object)value);
        }

        /// <summary>
        /// Adds the specified <paramref name="key"/> with <paramref name="value"/> .
        /// </summary>
        /// <param name="key">The property key.</param>
        /// <param name="value">The property value.</param>
        public void Add(string key, double value)
        {
            Add(key, (object)value);
        }

        /// <summary>
        /// Determines whether the specified property is built-in.
        /// </summary>
        /// <param name="key">The property key.</param>
        /// <returns>
        ///   <c>true</c> if the specified property is built-in; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException">key</exception>
        public override bool IsBuiltIn(string key)
        {
            // An empty key is rejected like null, with ArgumentNullException.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }

            return key.IsDocOpcXmlProperty();
        }


        /// <summary>
        /// Determines whether the specified property is read-only.
        /// </summary>
        /// <param name="key">The property key.</param>
        /// <returns>
        ///   <c>true</c> if the specified property is read-only; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException">key</exception>
        public override bool IsReadOnly(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }

            // A key is read-only only when it passes both checks. Every other key, including
            // custom ones, stays writable.
            if (key.IsDocOpcXmlProperty() && key.IsDocOpcContentTypes())
            {
                return true;
            }

            return false;
        }

        internal void SetDocumentComments(DocComment[] docComments)
        {
            // A null array is stored as an empty one, which keeps DocumentComments non-null.
            _docComments = docComments ?? new DocComment[0];
        }

        internal override void SetValue(string key, object value)
        {
            // Writes to read-only keys are ignored rather than rejected with an error. The public
            // setters and Add overloads rely on this.
            if (IsReadOnly(key))
            {
                return;
            }

            base.SetValue(key, value);
        }
    }
}
