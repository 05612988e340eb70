using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents Document information.
    /// </summary>
    [SuppressMessage(nameof(Properties), GlobalStrings.MicrosoftDesign,
        Justification = GlobalStrings.JustificationMetaclass)]
    [DebuggerNonUserCode]
    public abstract partial class DocumentInfo : IDocumentInfo
    {
        /// <summary>
        /// Number of Pages
        /// </summary>
        private int _pagesCount;
        /// <summary>
        /// Format
        /// </summary>
        private string _format;
        /// <summary>
        /// Size
        /// </summary>
        private long _size;
        /// <summary>
        /// Creation Date
        /// </summary>
        private DateTime _creationDate;

        /// <summary>
        /// Both caches are filled on first use and kept for the life of the instance, so properties
        /// added later by reflection are not seen.
        /// </summary>
        private string[] _propertyNames;
        private PropertyInfo[] _publicProperties;

        /// <summary>
        /// Initializes a new instance of the DocumentInfo class
        /// </summary>
        /// <param name="format">Document format</param>
        /// <param name="size">Document size</param>
        protected DocumentInfo(FileType format, long size)
        {
            // Only the extension string of the file type is kept, not the file type object itself.
            Format = format.Extension;
            Size = size;
            // Placeholder creation time; subclasses that can read a real date overwrite it through
            // the protected setter.
            CreationDate = DateTime.UtcNow;
            // Defaults to one page; formats with a page count set their own value in their
            // constructor.
            PagesCount = 1;
        }

        /// <summary>
        /// Gets number of pages in document.
        /// </summary>
        public int PagesCount
        {
            get => _pagesCount;
            protected set => _pagesCount = value;
        }

        /// <summary>
        /// Gets document format.
        /// </summary>
        public string Format
        {
            get => _format;
            private set => _format = value;
        }

        /// <summary>
        /// Gets document size in bytes.
        /// </summary>
        public long Size
        {
            get => _size;
            private set => _size = value;
        }

        /// <summary>
        /// Gets creation date.
        /// </summary>
        public DateTime CreationDate
        {
            get => _creationDate;

            protected set => _creationDate = value;
        }

        /// <summary>
        /// Retrieves the names of all the supported properties.
        /// </summary>
        /// <returns>The names of all the supported properties.</returns>
        public string[] PropertyNames
        {
            // Lists every public instance property, including those of derived types, except
            // indexers; the result is cached after the first call.
            get
            {
                if (this._propertyNames != null)
                {
                    return this._propertyNames;
                }

                var properties = this.GetProperties();

                var propertyNames = new List<string>();

                foreach (var property in properties)
                {
                    if (IsIndexedProp(property))
                    {
                        continue;
                    }

                    propertyNames.Add(property.Name);
                }

                this._propertyNames = propertyNames.ToArray();

                return this._propertyNames;
            }
        }

        /// <summary>
        /// Retrieves property value for the specified name.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <returns>The property value.</returns>
        public object this[string propertyName]
        {
            // Name matching is case-sensitive and ordinal; an unknown name or a null value both
            // give an empty string rather than null or an exception.
            get
            {
                foreach (var property in this.GetProperties())
                {
                    if (IsIndexedProp(property))
                    {
                        continue;
                    }

                    // A null propertyName throws here.
                    if (propertyName.Equals(property.Name))
                        return property.GetValue(this, null) ?? string.Empty;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the runtime type, so properties declared in subclasses are included.
        /// </summary>
        private PropertyInfo[] GetProperties()
        {
            if (this._publicProperties != null)
            {
                return this._publicProperties;
            }

            var objType = this.GetType();
            this._publicProperties = objType.GetProperties(BindingFlags.Public | BindingFlags.Instance);

            return this._publicProperties;
        }

        /// <summary>
        /// Indexers are skipped because they cannot be read without arguments; the name "Item" is
        /// also excluded, since that is the default indexer name.
        /// </summary>
        private static bool IsIndexedProp(PropertyInfo info)
        {
            // Check if the property is an indexer
            if (info.GetIndexParameters().Length != 0)
                return true;

            if (info.Name.Equals("Item"))
                return true;

            return false;
        }
    }
}
