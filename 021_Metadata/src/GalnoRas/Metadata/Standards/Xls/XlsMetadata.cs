namespace GalnoRas.Metadata.Standards.Xls
{
    using System;

    using GalnoRas.Metadata.Standards.XlsCommon;
    using GalnoRas.Metadata.Standards.XlsCommon.Constants;

    /// <summary>
    /// XLS metadata type.
    /// </summary>
    public sealed class XlsMetadata : DocumentMetadata<XlsMetadataProperty>
    {
        /// <summary>
        /// Gets or sets author of the XLS.
        /// </summary>
        public string Author
        {
            // Properties read through generic key names, native ids or encoded ids must keep the
            // same key in the getter and the setter, or a value that was set would not be read
            // back.
            get { return this[BuiltInGenericPropertyKeyNames.Author].ToString(); }
            set { this.SetBuiltInPropertyValue(BuiltInGenericPropertyKeyNames.Author, value); }
        }

        /// <summary>
        /// Gets or sets category of the XLS.
        /// </summary>
        public string Category
        {
            get { return this[NativePropertyIds.Category].ToString(); }
            set { this.SetBuiltInPropertyValue(NativePropertyIds.Category, value); }
        }

        /// <summary>
        /// Gets or sets comments of the XLS.
        /// </summary>
        public string Comments
        {
            get { return this[BuiltInGenericPropertyKeyNames.Comments].ToString(); }
            set { this.SetBuiltInPropertyValue(BuiltInGenericPropertyKeyNames.Comments, value); }
        }

        /// <summary>
        /// Gets or sets company of the XLS.
        /// </summary>
        public string Company
        {
            get { return this[NativePropertyIds.Company].ToString(); }
            set { this.SetBuiltInPropertyValue(NativePropertyIds.Company, value); }
        }

        /// <summary>
        /// Gets content status of the XLS.
        /// </summary>
        public string ContentStatus
        {
            // This property and the other getter-only ones here (dates, LastSavedBy,
            // RevisionNumber, Version) have no setter, so callers cannot change them through this
            // class.
            get { return this[NativePropertyIds.ContentStatus].ToString(); }
        }

        /// <summary>
        /// Gets content type of the XLS.
        /// </summary>
        public string ContentType
        {
            get { return this[NativePropertyIds.ContentType].ToString(); }
        }

        /// <summary>
        /// Gets created time of the XLS.
        /// </summary>
        public DateTime CreatedTime
        {
            // When ToDateTime yields null, DateTime.MinValue is returned, so callers can only
            // detect an absent date by comparing against MinValue.
            get { return this[EncodedPropertyIds.CreatedTime].ToDateTime() ?? DateTime.MinValue; }
        }

        /// <summary>
        /// Gets or sets hyperlink base of the XLS.
        /// </summary>
        public string HyperlinkBase
        {
            get { return this[NativePropertyIds.HyperlinkBase].ToString(); }
            set { this.SetBuiltInPropertyValue(NativePropertyIds.HyperlinkBase, value); }
        }

        /// <summary>
        /// Gets or sets keywords of the XLS.
        /// </summary>
        public string Keywords
        {
            get { return this[BuiltInGenericPropertyKeyNames.Keywords].ToString(); }
            set { this.SetBuiltInPropertyValue(BuiltInGenericPropertyKeyNames.Keywords, value); }
        }

        /// <summary>
        /// Gets last printed date of the XLS.
        /// </summary>
        public DateTime LastPrintedDate
        {
            // DateTime.MinValue stands for "no value", as in CreatedTime.
            get { return this[EncodedPropertyIds.LastPrintedDate].ToDateTime() ?? DateTime.MinValue; }
        }

        /// <summary>
        /// Gets last saved by of the XLS.
        /// </summary>
        public string LastSavedBy
        {
            get { return this[BuiltInGenericPropertyKeyNames.LastSavedBy].ToString(); }
        }

        /// <summary>
        /// Gets or sets manager of the XLS.
        /// </summary>
        public string Manager
        {
            get { return this[NativePropertyIds.Manager].ToString(); }
            set { this.SetBuiltInPropertyValue(NativePropertyIds.Manager, value); }
        }

        /// <summary>
        /// Gets or sets name of application of the XLS.
        /// </summary>
        public string NameOfApplication
        {
            get { return this[NativePropertyIds.NameOfApplication].ToString(); }
            set { this.SetBuiltInPropertyValue(NativePropertyIds.NameOfApplication, value); }
        }

        /// <summary>
        /// Gets revision number of the XLS.
        /// </summary>
        public int RevisionNumber
        {
            // Returns 0 whenever ToInt yields null, so a missing revision cannot be told apart
            // from an actual revision of 0.
            get { return this[BuiltInGenericPropertyKeyNames.RevisionNumber].ToInt() ?? 0; }
        }

        /// <summary>
        /// Gets or sets subject of the XLS.
        /// </summary>
        public string Subject
        {
            get { return this[BuiltInGenericPropertyKeyNames.Subject].ToString(); }
            set { this.SetBuiltInPropertyValue(BuiltInGenericPropertyKeyNames.Subject, value); }
        }

        /// <summary>
        /// Gets or sets template of the XLS.
        /// </summary>
        public string Template
        {
            get { return this[NativePropertyIds.Template].ToString(); }
            set { this.SetBuiltInPropertyValue(NativePropertyIds.Template, value); }
        }

        /// <summary>
        /// Gets or sets title of the XLS.
        /// </summary>
        public string Title
        {
            get { return this[BuiltInGenericPropertyKeyNames.Title].ToString(); }
            set { this.SetBuiltInPropertyValue(BuiltInGenericPropertyKeyNames.Title, value); }
        }

        /// <summary>
        /// Gets version of the XLS.
        /// </summary>
        public string Version
        {
            get { return this[NativePropertyIds.Version].ToString(); }
        }

        /// <summary>
        /// Adds the string property with specified key.
        /// </summary>
        /// <param name="key">The metadata property key.</param>
        /// <param name="value">The string value.</param>
        public void Add(string key, string value)
        {
            // The cast to object selects the base Add(string, object) overload. Without it,
            // overload resolution picks this same method again and it recurses until the stack
            // overflows. The other Add overloads below rely on the same cast.
            this.Add(key, (object)value);
        }

        /// <summary>
        /// Adds the boolean property with specified key.
        /// </summary>
        /// <param name="key">The metadata property key.</param>
        /// <param name="value">The boolean value.</param>
        public void Add(string key, bool value)
        {
            this.Add(key, (object)value);
        }

        /// <summary>
        /// Adds the date time property with specified key.
        /// </summary>
        /// <param name="key">The metadata property key.</param>
        /// <param name="value">The date time value.</param>
        public void Add(string key, DateTime value)
        {
            this.Add(key, (object)value);
        }

        /// <summary>
        /// Adds the integer property with specified key.
        /// </summary>
        /// <param name="key">The metadata property key.</param>
        /// <param name="value">The integer value.</param>
        public void Add(string key, int value)
        {
            this.Add(key, (object)value);
        }

        /// <summary>
        /// Adds the real numerical property with specified key.
        /// </summary>
        /// <param name="key">The metadata property key.</param>
        /// <param name="value">The numerical value.</param>
        public void Add(string key, double value)
        {
            this.Add(key, (object)value);
        }

        /// <summary>
        /// Determines whether metadata property key is built-in XLS property key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        /// <c>true</c> if metadata property key is built-in XLS property key; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">key</exception>
        public override bool IsBuiltIn(string key)
        {
            // An empty key is rejected the same way as null, with ArgumentNullException rather
            // than ArgumentException.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }

            return BuiltInPropertyKeys.IsBuiltInPropertyKey(key);
        }

        /// <summary>
        /// Determines whether metadata property has a read-only access rights.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        /// <c>true</c> if metadata property has a read-only access rights; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">key</exception>
        public override bool IsReadOnly(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }

            // A key counts as read-only only if it is both built-in and listed as read-only.
            // Custom keys added through Add are never read-only here.
            if (BuiltInPropertyKeys.IsBuiltInPropertyKey(key) && BuiltInPropertyKeys.IsReadOnlyPropertyKey(key))
            {
                return true;
            }

            return false;
        }
    }
}
